/*
 * Stops the unit's following through UnitAiMgr.StopFollow, the same call the StopFollowPlayer
 * effect makes, and returns its result.
 */
namespace GameCore
{
    public class CAiEffectStopFollowPoint : CAiEffect
    {
        public CAiEffectStopFollowPoint()
        {
        }

        public override string GetName()
        {
            return("StopFollowPoint");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectStopFollowPoint();
        }

	/// <summary>
	/// Takes no arguments; any list is accepted.
	/// </summary>
	protected override bool _Param(string[] oVecArg)
        {
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
		return pUnit.UnitAiMgr.StopFollow();
        }	
    }
}

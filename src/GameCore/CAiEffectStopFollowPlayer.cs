/*
 * Stops the unit's AI following and returns that call's result; the effect has no parameters.
 */
namespace GameCore
{
    public class CAiEffectStopFollowPlayer : CAiEffect
    {
        public CAiEffectStopFollowPlayer()
        {
        }

        public override string GetName()
        {
            return("StopFollowPlayer");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectStopFollowPlayer();
        }

	/// <summary>
	/// Accepts and ignores any argument list.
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

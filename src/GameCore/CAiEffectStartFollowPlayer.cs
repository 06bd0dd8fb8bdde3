/*
 * Starts the unit's AI manager following and returns whether StartFollow succeeded.
 */
namespace GameCore
{
    public class CAiEffectStartFollowPlayer : CAiEffect
    {
        public CAiEffectStartFollowPlayer()
        {
        }

        public override string GetName()
        {
            return("StartFollowPlayer");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectStartFollowPlayer();
        }

	/// <summary>
	/// No parameters; any argument list is accepted and ignored.
	/// </summary>
	protected override bool _Param(string[] oVecArg)
        {
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
		return pUnit.UnitAiMgr.StartFollow();
        }	
    }
}

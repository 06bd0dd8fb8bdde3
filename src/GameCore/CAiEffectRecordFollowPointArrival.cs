/*
 * Tells the unit's scene that this unit has reached its follow point and returns the scene's
 * answer.
 */
namespace GameCore
{
    public class CAiEffectRecordFollowPointArrival : CAiEffect
    {
        public CAiEffectRecordFollowPointArrival()
        {
        }

        public override string GetName()
        {
            return("RecordFollowPointArrival");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectRecordFollowPointArrival();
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
		// Uses the unit's own core (pUnit.Core) and passes the scene's boolean result straight
		// through.
		return pUnit.Core.Scene.RecordFollowPointArrival(pUnit);
        }	
    }
}

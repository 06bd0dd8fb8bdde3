/*
 * Records on the singleton core's current scene that the executing unit reached a point.
 */
namespace GameCore
{
    public class CAiEffectRecordReachPoint : CAiEffect
    {
	private int fractionID;
        public CAiEffectRecordReachPoint()
        {
        }

        public override string GetName()
        {
            return("RecordReachPoint");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectRecordReachPoint();
        }

	/// <summary>
	/// Arguments are ignored, so any list is accepted.
	/// </summary>
	protected override bool _Param(string[] oVecArg)
        {
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
		// With no scene loaded the effect does nothing but still reports success.
		if (CSingletonCore.Instance().Core.Scene == null)
		{
			return true;
		}

		CSingletonCore.Instance().Core.Scene.RecordReachPoint(pUnit);
            return true;
        }
    }
}

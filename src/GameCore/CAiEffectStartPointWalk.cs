/*
 * Starts a point walk for the unit toward a destination parsed from two numbers.
 */
namespace GameCore
{
    public class CAiEffectStartPointWalk : CAiEffect
    {
	/// <summary>
	/// One point object per instance, created once, overwritten by each successful _Param and
	/// handed to StartPointWalk as is.
	/// </summary>
	private CGeometry2D.CPoint dest = new CGeometry2D.CPoint();
        public CAiEffectStartPointWalk()
        {
        }

        public override string GetName()
        {
            return("StartPointWalk");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectStartPointWalk();
        }

	/// <summary>
	/// Parses doubles with InvariantCulture, so "3.25" works on any locale; a wrong count returns
	/// false and bad text throws.
	/// </summary>
	protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 2)
            {
                return false;
            }
            dest.x = double.Parse(oVecArg[0], System.Globalization.CultureInfo.InvariantCulture);
            dest.y = double.Parse(oVecArg[1], System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
		pUnit.UnitAiMgr.StartPointWalk(dest);
            return true;
        }	
    }
}

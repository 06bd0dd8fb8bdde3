/*
 * Sends the unit's AI toward a fixed point given as two numbers, stored as x and z and passed on
 * as a 2D point.
 */
namespace GameCore
{
    public class CAiEffectStartFollowPoint : CAiEffect
    {
	private float x;
	private float z;
        public CAiEffectStartFollowPoint()
        {
        }

        public override string GetName()
        {
            return("StartFollowPoint");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectStartFollowPoint();
        }

	/// <summary>
	/// InvariantCulture makes "1.5" parse as one and a half on any locale; anything but two
	/// arguments returns false, and unparsable text throws.
	/// </summary>
	protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 2)
            {
                return false;
            }
            x = float.Parse(oVecArg[0], System.Globalization.CultureInfo.InvariantCulture);
            z = float.Parse(oVecArg[1], System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
		// The z value fills the point's y field, matching the XZ ground-plane use in the area
		// tests of this code.
		CGeometry2D.CPoint p = new CGeometry2D.CPoint();
		p.x = x;
		p.y = z;
		return pUnit.UnitAiMgr.StartFollowPoint(p);
        }	
    }
}

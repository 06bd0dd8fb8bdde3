/*
 * Ring-shaped area around Center, bounded by an inner and an outer radius. Contains widens this
 * band by the target's radius on both sides.
 */
using System;
using GameCore;

namespace core.area
{
    public class RingArea : Area
    {
        public RingArea()
        {
        }

        public RingArea(FloatVector3 center, float innerRadius, float outerRadius)
        {
            Center = center;

            InnerRadius = innerRadius;
            OuterRadius = outerRadius;
        }

        // 区域类型
        public override EAreaType Type { get { return EAreaType.Ring; } }

        // 内半径
        public float InnerRadius { get; private set; }

        // 外半径
        public float OuterRadius { get; private set; }


        // 判断目标位置是否包含在该区域内
        public override bool Contains(FloatVector3 pos, float radius)
        {
            double distance = CGeometry2D.Distance(Center, pos);

            // With InnerRadius 2, OuterRadius 5 and radius 1, distances 1 through 6 from Center
            // count as inside. The parameterless constructor leaves both radii at 0, so then only
            // distances up to radius pass.
            if ( (distance >= InnerRadius - radius) && (distance <= OuterRadius + radius))
                return true;

            return false;
        }

        public override String ToString()
        {
			return String.Format(
                "Ring(Center=[{0}, {1}], IR={2}, OR={3})", Center.m_fX, Center.m_fZ, 
				InnerRadius, OuterRadius);
        }
    }
}

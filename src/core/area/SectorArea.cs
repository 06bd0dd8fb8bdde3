/*
 * Sector area: a ring segment around Center, opened evenly on both sides of the facing Direction
 * by Angle. Contains first checks the target's distance from Center against the radius band. Only
 * a target inside the band gets the second test, which compares the bearing from Center to the
 * target with the facing.
 */
using System;
using GameCore;

namespace core.area
{
    /// <summary>
    /// 扇形区域.
    /// </summary>
    public class SectorArea : Area
    {
        public SectorArea()
        {
        }

        public SectorArea(FloatVector3 center, float direction, float innerRadius, float outerRadius, int angle)
        {
            Center = center;
            InnerRadius = innerRadius;
            OuterRadius = outerRadius;
            Angle = angle;
            Direction = direction;
        }

        /// <summary>
        /// 区域类型.
        /// </summary>
        public override EAreaType Type { get { return EAreaType.Sector; } }

        /// <summary>
        /// 内部半径.
        /// </summary>
        public float InnerRadius { get; private set; }

        /// <summary>
        /// 外部半径.
        /// </summary>
        public float OuterRadius { get; private set; }

        /// <summary>
        /// 角度
        /// </summary>
        public int Angle { get; private set; }


        ///<summary>
        /// 是否包含某个坐标.
        /// </summary>
        public override bool Contains(FloatVector3 pos, float radius)
        {
            double dis = CGeometry2D.Distance(Center, pos);
            // The band widens by radius as in a ring, so InnerRadius 1, OuterRadius 4 and radius
            // 0.5 accept distances 0.5 to 4.5. The angular test below does not use radius.
            if( dis >= InnerRadius - radius && dis <= OuterRadius + radius)
            {
                // Measures the angle between the line from Center to the target and the point one
                // facing vector ahead of Center. The next test reads this angle as 0 to 360, so
                // values near 360 lie just to the other side of the facing.
                float angle = CGeometry2D.GetAngle(new CGeometry2D.CLine(Center.m_fX, Center.m_fZ, pos.m_fX, pos.m_fZ),
                                                   CGeometry2D.GetFaceVecByAngle(Direction)+new CGeometry2D.CPoint(Center.m_fX, Center.m_fZ));
                // Angle/2 is integer division. Angle 90 accepts 0 to 45 and 315 to 360, while
                // Angle 45 gives 22 and accepts 0 to 22 and 338 to 360.
                if(angle <= Angle/2 || angle >= 360-Angle/2)
                    return true;
            }
            return false;
        }

        public override string ToString()
        {
            return string.Format("Sector(Center=[{0}, {1}], Dir={2}, IR={3}, OR={4}, Angle={5})",
                Center.m_fX,
                Center.m_fZ,
                Direction,
                InnerRadius,
                OuterRadius,
                Angle);
        }
    }
}

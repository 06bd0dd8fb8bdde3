/*
 * Sector area argument that keeps its inner radius, outer radius and angle as text.
 */
using System;
using GameCore;

namespace core.area
{
    public class SectorAreaArg : AreaArg
    {
        public SectorAreaArg(string innerRadius, string outerRadius, string angle)
        {
            InnerRadius = innerRadius;
            OuterRadius = outerRadius;
            Angle = angle;
        }

        // 区域类型
        public override EAreaType Type { get { return EAreaType.Sector; } }

        // 内半径
		public string InnerRadius { get; private set; }

        // 外半径
		public string OuterRadius { get; private set; }

        // 角度
		public string Angle { get; private set; }


        public override bool Equals(object obj)
        {
            if (obj is SectorAreaArg)
            {
                SectorAreaArg other = obj as SectorAreaArg;
                // Equal only when the other object is also a SectorAreaArg and all three strings
                // match exactly. One differing string, such as angle "90" against "90.0", makes
                // them unequal.
                return InnerRadius.Equals(other.InnerRadius) &&
                    OuterRadius.Equals(other.OuterRadius) &&
                    Angle.Equals(other.Angle);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

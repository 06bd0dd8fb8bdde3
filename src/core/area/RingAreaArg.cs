/*
 * Ring area argument that keeps its inner and outer radius as text rather than numbers.
 */
using System;
using GameCore;

namespace core.area
{
    public class RingAreaArg : AreaArg
    {
        public RingAreaArg(string innerRadius, string outerRadius)
        {
            InnerRadius = innerRadius;
            OuterRadius = outerRadius;
        }

        // 区域类型
        public override EAreaType Type { get { return EAreaType.Ring; } }

        // 内半径
		public string InnerRadius { get; private set; }

        // 外半径
		public string OuterRadius { get; private set; }


        public override bool Equals(object obj)
        {
            if (obj is RingAreaArg)
            {
                RingAreaArg other = obj as RingAreaArg;
                // Compares the radius strings exactly, so "2" and "2.0" make two different
                // arguments even though they may give the same size.
                return InnerRadius.Equals(other.InnerRadius) &&
                    OuterRadius.Equals(other.OuterRadius);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

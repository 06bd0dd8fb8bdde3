/*
 * Area argument for a single unit, holding a distance kept as text.
 */
using System;
using GameCore;

namespace core.area
{
    public class SingleUnitAreaArg : AreaArg
    {
        public SingleUnitAreaArg(string distance)
        {
            Distance = distance;
        }

        // 区域类型
        public override EAreaType Type { get { return EAreaType.SingleUnit; } }

        // 距离
		public string Distance { get; private set; }

        
        public override bool Equals(object obj)
        {
            // Equal only to another SingleUnitAreaArg whose Distance string matches exactly.
            return (obj is SingleUnitAreaArg) && Distance.Equals((obj as SingleUnitAreaArg).Distance);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

/*
 * Area argument for the BattleRole area type. It has no fields, so Equals treats any two instances
 * as equal.
 */
using GameCore;

namespace core.area
{
	public class BattleRoleAreaArg : AreaArg
	{
		public BattleRoleAreaArg()
		{}

        // 区域类型
        public override EAreaType Type { get { return EAreaType.BattleRole; } }

        public override bool Equals(object obj)
        {
            return (obj is BattleRoleAreaArg);
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
	}
}

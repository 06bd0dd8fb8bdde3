/*
 * Script function that computes the SP an attacking unit gains for dealing a given amount of
 * damage. It follows the same steps as GetUnitBeHitSP but uses the attacker's own max HP, current
 * SP and template SP, and it keeps two thirds of the result on arena maps.
 */
using System;
using core.script.expression;
using core.script.statement;
using GameCore;
using core.skill;
using core.process;
using core.unit;

namespace core.script.function
{
    /// <summary>
    /// 获得某目标攻击时该获得的SP
    /// </summary>
    [DocumentAttribute(Name = "GetUnitHitSP",
                       Prototype = "GetUnitHitSP(var $unit, var $damage)",
                       Description = "获得目标攻击时该获得的SP值",
                       Return = "SP数值",
                       Parameters = "unit: 攻击的目标；damage: 伤害",
                       Example = "GetUnitHitSP($target, 100)")]
    public class GetUnitHitSP : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetUnitHitSP() { }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            CUnit hitUnit;
            rt.GetParam<CUnit>(parameters[0], out hitUnit);
            double damage;
            rt.GetParam<double>(parameters[1], out damage);

            // SP stays 0 when the attacker is missing or has no Attribute component, when damage
            // is not positive, or when the attacker's current SP is 0.
            sp = 0;

            IAttributes attrClient = hitUnit != null ?
                hitUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes : null;
            if (attrClient != null && damage > 0 && attrClient[EAttribute.ATTR_SP] > 0)
            {
                int maxHP = attrClient[EAttribute.ATTR_MAX_HP];
                int hitSP = hitUnit.UnitTemplate.SP;
                // Example: 300 damage against the unit's own max HP of 1500, with template SP 50,
                // gives 300 / 1500 * 50 = 10. That value is truncated to an int and capped at the
                // current SP.
                sp = (int)(damage / maxHP * hitSP);
                if (sp > attrClient[EAttribute.ATTR_SP])
                {
                    sp = attrClient[EAttribute.ATTR_SP];
                }
            }

            switch (CSingletonCore.Instance().Core.Scene.MapCfg.MapType)
            {
                case EMapType.EMT_OFFLINE_ARENA:
                case EMapType.EMT_REAL_ARENA:
                    // With integer arithmetic, multiplying before dividing matters: 5 becomes 10 /
                    // 3 = 3, whereas 5 / 3 * 2 would give 2. The map type is taken from the core's
                    // scene.
                    sp = sp * 2 / 3;
                    break;
                default:
                    break;
            }
        }

        public object Value
        {
            get
            {
                return (double)sp;
            }
        }

        private int sp;
        private IExpression[] parameters;
    }
}

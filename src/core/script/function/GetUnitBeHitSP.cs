/*
 * Script function that computes the SP a unit gains when it is hit for a given amount of damage.
 * The SP is proportional to the fraction of maximum HP lost, scaled by the template's BeHitSP. It
 * is capped at the unit's current SP and cut to a third on arena maps.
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
    /// 获得某目标被攻击时该获得的SP
    /// </summary>
    [DocumentAttribute(Name = "GetUnitBeHitSP",
                       Prototype = "GetUnitBeHitSP(var $unit, var $damage)",
                       Description = "获得目标被攻击时该获得的SP值",
                       Return = "SP数值",
                       Parameters = "unit: 被攻击的目标；damage: 受到的伤害",
                       Example = "GetUnitBeHitSP($target, 100)")]
    public class GetUnitBeHitSP : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetUnitBeHitSP() { }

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
            CUnit beHitUnit;
            rt.GetParam<CUnit>(parameters[0], out beHitUnit);
            double damage;
            rt.GetParam<double>(parameters[1], out damage);

            // SP stays 0 when the unit is missing or has no Attribute component, when damage is not
            // positive, or when the unit's current SP is 0.
            sp = 0;

            IAttributes attrClient = beHitUnit != null ?
                beHitUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes : null;
            if (attrClient != null && damage > 0 && attrClient[EAttribute.ATTR_SP] > 0)
            {
                int maxHP = attrClient[EAttribute.ATTR_MAX_HP];
                int beHitSP = beHitUnit.UnitTemplate.BeHitSP;
                // Example: 500 damage against 2000 max HP with BeHitSP 40 gives 500 / 2000 * 40 =
                // 10. The cast to int truncates, so 0.9 becomes 0. damage is a double, so the
                // division is not integer division.
                sp = (int)(damage / maxHP * beHitSP);
                if (sp > attrClient[EAttribute.ATTR_SP])
                {
                    sp = attrClient[EAttribute.ATTR_SP];
                }
            }

            // The map type comes from the core's current scene, not from the unit. On both arena
            // types the result is integer-divided by 3, so 10 becomes 3 and 2 becomes 0.
            switch (CSingletonCore.Instance().Core.Scene.MapCfg.MapType)
            {
                case EMapType.EMT_OFFLINE_ARENA:
                case EMapType.EMT_REAL_ARENA:
                    sp /= 3;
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

/*
 * Script function that adds a damage-absorbing shield to a unit and can remove it again. Init
 * accepts six or seven argument expressions. Do evaluates them and adds the shield through the
 * unit's DamageShield component. It keeps the component, shield and type so that Undo can remove
 * exactly that shield.
 */
using core.unit;

namespace core.script.function
{
    [DocumentAttribute(
        Name = "AddDamageShield",
        Prototype = "AddDamageShield(var $unit, var $type, var $absortRate, var $maxAbsort, var $maxCount, var $buff, var $showMsg)",
        Description = "添加吸收伤害盾",
        Parameters  = "unit: 目标， type: EShieldType伤害盾类型，absortRate: 吸收率，maxAbsort: 最大吸收伤害（-1表示无上限），maxCount: 最大吸收次数（-1表示无上限），$buff: 当前buff对象，当吸收盾消失时该buff会终止，如果在技能中使用这个函数，可以填写null，$showMsg: 是否显示吸收消息",
        Example     = "AddDamageShield($caster, EShieldType.Physical, 0.2, 10000, 10, $buff, EShowMessage.Yes)")]
    public class AddDamageShield : UndoableFunction
    {
        expression.IExpression[] parameters;

        DamageShield damageShield;
        DamageShield.Shield shield;

        EShieldType type;

        public AddDamageShield()
        {
        }

        public override void Do(Runtime rt)
        {
            // Cleared first, so a run that adds nothing leaves Value null and Undo without effect.
            shield = null;

            GameCore.CUnit unit;
            rt.GetParam<GameCore.CUnit>(parameters[0], out unit);

            if (unit != null)
            {
                damageShield = unit.GetComponent(EUnitComponentType.DamageShield) as DamageShield;

                if (damageShield == null)
                {
                    // Without a shield component, the remaining arguments are not evaluated.
                    return;
                }

                rt.GetParam<EShieldType>(parameters[1], out type);

                double absorbRate;
                rt.GetParam<double>(parameters[2], out absorbRate);

                int maxAbsorb;
                rt.GetParam<int>(parameters[3], out maxAbsorb);

                int maxCount;
                rt.GetParam<int>(parameters[4], out maxCount);

                core.buff.IBuffWrapper buff;
                rt.GetParam<core.buff.IBuffWrapper>(parameters[5], out buff);

                EShowMessage t = EShowMessage.No;
                // The seventh argument is optional and defaults to EShowMessage.No.
                if (parameters.Length >= 7)
                {
                    rt.GetParam<EShowMessage>(parameters[6], out t);
                }
                
                shield = damageShield.AddShield(type, absorbRate, maxAbsorb, maxCount, t, buff);
            }
        }

        public override void Undo(Runtime rt)
        {
            if (damageShield != null && shield != null)
            {
                damageShield.RemoveShield(type, shield);
            }
        }

        public override bool Init(expression.IExpression[] parameters)
        {
            // Six or seven arguments are accepted; any other count is rejected with false.
            if (parameters.Length < 6 || parameters.Length > 7)
            {
                return false;
            }

            this.parameters = parameters;
            return true;
        }

        public override object Value
        {
            get { return shield; }
        }

        public override object Clone()
        {
            // A clone carries the component, shield and type but not the arguments, so it needs
            // Init before its own Do.
            return new AddDamageShield() { damageShield = damageShield, shield = shield, type = type };
        }
    }
}

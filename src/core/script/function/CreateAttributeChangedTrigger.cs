/*
 * Script function that builds an AttributeChangedTrigger watching one attribute of a unit. Execute
 * reads the unit, the EAttribute and a script comparer function. It captures the buff that is
 * current at that moment and wraps the comparer in a predicate. The predicate runs the comparer
 * through the buff manager in that buff's context, with the new value. Value returns the trigger.
 */
namespace core.script.function
{
    using GameCore;
    using core.skill;
    using core.script.expression;
    using core.script.statement;
    using core.trigger;
    using core.buff;
    using core.unit;


    /// <summary>
    /// 创建属性改变触发器
    /// </summary>
    [Document(Name = "CreateAttributeChangedTrigger", Prototype = "CreateAttributeChangedTrigger(var $unit, var $attr, var $comparer)",
       Description = "创建属性改变触发器，可以SkillFunction里面的辅助函数CreateAttributeTrigger(unit, attr, op, value)，其中op是比较操作符字符串",
       Return = "触发器对象", Parameters = "unit: 目标，attr: EAttribute属性枚举, comparer: 比较函数",
       Example = "CreateAttributeChangedTrigger($caster, EAttribute.ATTR_HP, <>(var $value){ return $value > 100; })")]
    public class CreateAttributeChangedTrigger : IFunction
    {
        private Trigger trigger;
        IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public object Value
        {
            get
            {
                return trigger;
            }
        }

        public void Execute(Runtime rt)
        {
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);

            EAttribute attr;
            rt.GetParam<EAttribute>(parameters[1], out attr);

            IFunction comparer;
            rt.GetParam<IFunction>(parameters[2], out comparer);

            // The buff is captured now, not looked up when the trigger fires. The comparer
            // therefore keeps running with the buff that created it, even after another buff
            // becomes current.
            IBuffWrapper buff = unit.Core.BuffManager.CurrentBuff;
            trigger = new AttributeChangedTrigger(unit, attr, (int value) =>
            {
                // The predicate passes the changed attribute value, an int, to the comparer as its
                // only argument.
                return unit.Core.BuffManager.CallFunction<bool>(buff, comparer, value) == true;
            });
        }
    }
}

/*
 * Script function that creates a BeHealedTrigger for one unit. Init needs exactly one argument.
 * Execute clears the previous trigger, reads the patient, and builds a new trigger only when the
 * patient is not null. As a result, Value is null for a null patient.
 */
namespace core.script.function
{
    using GameCore;
    using core.skill;
    using core.script.expression;
    using core.script.statement;
    using core.trigger;
    using core.buff;


    /// <summary>
    /// 创建被治疗触发器
    /// </summary>
    [Document(Name = "CreateBeHealedTrigger", Prototype = "CreateBeHealedTrigger(var $patient)",
       Description = "创建被治疗触发器，触发时的$data数据包含两个内容：$data.Healer是治疗者，$data.HealValue是治疗值", Return = "触发器对象",
       Parameters = "patient: 被治疗的目标",
       Example = "CreateBeHealedTrigger($target)")]
    public class CreateBeHealedTrigger : IFunction
    {
        IExpression[] parameters;
        Trigger trigger;

        #region IFunction Members

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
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
            // Reset first, so a null patient does not leave the trigger from an earlier Execute in
            // Value.
            trigger = null;

            CUnit patient;
            rt.GetParam<CUnit>(parameters[0], out patient);

            if (patient != null)
            {
                trigger = new BeHealedTrigger(patient);
            }
        }

        #endregion
    }
}

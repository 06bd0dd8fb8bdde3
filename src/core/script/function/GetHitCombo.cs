/*
 * Script function that returns a unit's current hit combo count, read from its HitComboRecorder
 * component. The class has no access modifier, so it is internal to its assembly.
 */
using core.script.expression;
using core.script.statement;
using GameCore;
using core.skill;
using core.unit;

namespace core.script.function
{
    /// <summary>
    /// 获取一个单位的当前连击数
    /// </summary>
    [DocumentAttribute(Name = "GetHitCombo",
                       Prototype = "GetHitCombo(var $unit)",
                       Description = "获得目标连击数",
                       Return = "连击数",
                       Parameters = "unit: 要获取的目标",
                       Example = "GetHitCombo($caster)")]
    class GetHitCombo : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetHitCombo() { }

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
                return result;
            }
        }

        public void Execute(Runtime rt)
        {
            // Reset first; a null unit and a unit without a HitComboRecorder component both give
            // 0.
            result = 0;
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit != null)
            {
                // The 'as' cast yields null instead of throwing when the component is missing or
                // is some other type.
                HitComboRecorder hitComboRecorder = unit.GetComponent(EUnitComponentType.HitComboRecorder) 
                    as HitComboRecorder;
                if (hitComboRecorder != null)
                {
                    result = hitComboRecorder.HitCombo;
                }
            }
        }

        private IExpression[] parameters;
        private uint result;
    }
}

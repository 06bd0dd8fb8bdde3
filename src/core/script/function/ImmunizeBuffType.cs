/*
 * Undoable script function that makes a unit immune to a buff type: Do resolves the unit, keeps
 * its BuffList and the uint type, and calls AddImmuneBuffType, while Undo calls
 * RemoveImmuneBuffType on the kept list with the kept type. Execute is inherited from
 * UndoableFunction.
 */
using GameCore;
using core.buff;
using core.unit;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "ImmunizeBuffType", Prototype = "ImmunizeBuffType(var $unit, var $type)",
        Description = "免疫buff类型", Parameters = "unit: 被添加的目标，type: buff类型", Example="ImmunizeBuffType($target, 1")]
    public class ImmunizeBuffType : UndoableFunction
    {
        IExpression[] parameters;
        /// <summary>
        /// Set by Do and read by Undo, pairing each removal with the list the type was added to.
        /// </summary>
        BuffList bl;
        uint type;

        public ImmunizeBuffType()
        {
        }

        #region IUndoableFunction 成员

        public override void Do(Runtime rt)
        {
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit != null)
            {
                bl = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (bl != null)
                {
                    rt.GetParam<uint>(parameters[1], out type);

                    bl.AddImmuneBuffType(type);
                }
            }
        }

        public override void Undo(Runtime rt)
        {
            if (bl != null)
            {
                bl.RemoveImmuneBuffType(type);
            }
        }

        #endregion

        #region IFunction 成员

        public override bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
                return false;

            this.parameters = parameters;

            return true;
        }

        #endregion

        #region IExpression 成员

        public override object Value
        {
            get { return null; }
        }

        #endregion

        /// <summary>
        /// The copy shares the same BuffList reference and type, so its Undo acts on the list this
        /// instance changed.
        /// </summary>
        public override object Clone()
        {
            ImmunizeBuffType im = new ImmunizeBuffType();
            im.bl = this.bl;
            im.type = this.type;
            return im;
        }
    }
}

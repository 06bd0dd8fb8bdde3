/*
 * Script function that adds to a unit's hit combo through its HitComboRecorder component. Init
 * accepts exactly one argument expression and keeps it. Execute reads that argument as a unit and
 * moves credit from a bullet, follow unit or trap to its owner. It then calls AddCombo if the
 * recorder exists. The call yields no result, because reading Value always throws.
 */
namespace core.script.function
{
    using System;
    using core.script.expression;
    using core.script.statement;
    using GameCore;
    using core.unit;
    using core.skill;

    /// <summary>
    /// 增加目标连击数
    /// </summary>
    [Document(Name = "AddHitCombo", Prototype = "AddHitCombo(var $unit)",
       Description = "增加目标连击数", Parameters = "unit: 要设置的目标", Example = "AddHitCombo($caster)")]
    public class AddHitCombo : IFunction
    {
        /// <summary>
        /// Argument expressions kept by Init. Execute indexes slot 0, so Init must have returned
        /// true before Execute runs.
        /// </summary>
        IExpression[] parameters;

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
                throw new NotImplementedException();
            }
        }

        public void Execute(Runtime rt)
        {
            CUnit unit;
            rt.GetParam(parameters[0], out unit);

            if (unit != null)
            {
                // Spawned units pass the combo on to their owner. When Owner is null, the spawned
                // unit itself is checked for a recorder.
                if (unit.NpcType == ENpcType.ENT_BULLET ||
                    unit.NpcType == ENpcType.ENT_FOLLOW ||
                    unit.NpcType == ENpcType.ENT_TRAP)
                {
                    if (unit.Owner != null)
                    {
                        unit = unit.Owner;
                        if (unit == null)
                        {
                            return;
                        }
                    }
                }

                // A unit without a HitComboRecorder component is skipped without error.
                HitComboRecorder recorder = unit.GetComponent(EUnitComponentType.HitComboRecorder) as HitComboRecorder;
                if (recorder != null)
                {
                    recorder.AddCombo();
                }
            }
        }

        #endregion
    }
}

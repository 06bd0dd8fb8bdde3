/*
 * Undoable script function that remaps one skill ID to another on a unit: Do skips the Server
 * stage of a cast, resolves the unit, keeps its LearnedSkill component and both ushort IDs, and
 * calls MapSkill, while Undo calls UnmapSkill with the kept old ID on the kept component. Execute
 * is inherited from UndoableFunction.
 */
using GameCore;
using core.unit;
using core.skill;
using core.script.expression;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "MapSkill", Prototype = "MapSkill(var $unit, var $oldID, var $newID)",
        Description = "修改目标的技能映射关系", Parameters = "unit：需要设置的目标，oldID：映射的旧技能ID，newID：映射的新技能ID",
        Example="MapSkill($caster, 100, 200)")]
    public class MapSkill : UndoableFunction
    {
        IExpression[] parameters;

        /// <summary>
        /// Kept by Do so that Undo reaches the same component; Undo does nothing while it is null.
        /// </summary>
        ILearnedSkill ls;
        ushort oldID;
        ushort newID;

        #region IFunction 成员

        public override bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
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

        #region IUndoableFunction 成员

        public override void Do(Runtime rt)
        {
            var proc = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (proc is global::core.process.CastSkillProcess && (proc as global::core.process.CastSkillProcess).Stage == global::core.skill.SkillSource.Server)
            {
                return;
            }

            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit != null)
            {
                ls = unit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
                if (ls != null)
                {
                    rt.GetParam<ushort>(parameters[1], out oldID);
                    rt.GetParam<ushort>(parameters[2], out newID);

                    ls.MapSkill(oldID, newID);
                }
            }
        }

        public override void Undo(Runtime rt)
        {
            if (ls != null)
            {
                // Only oldID is passed to reverse the mapping; newID is kept but not used by Undo.
                ls.UnmapSkill(oldID);
            }
        }

        #endregion

        public override object Clone()
        {
            // The copy carries the kept component and old ID, which is what its Undo reads to
            // reverse the mapping made by this instance.
            MapSkill map = new MapSkill();
            map.ls = this.ls;
            map.oldID = this.oldID;
            return map;
        }
    }
}

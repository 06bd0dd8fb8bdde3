/*
 * Script function that returns the unit a unit's AI has currently selected as its target. Execute
 * checks the AI type. Auto-attack AI and NPC AI each hold a controller with a TargetUnitID, and
 * that ID is resolved to a unit through the caster's own scene.
 */
using core.script.expression;
using core.script.statement;
using core.skill;
using GameCore;
using core.process;

namespace core.script.function
{
    /// <summary>
    /// 返回目标的AI当前选中的单位
    /// </summary>
    public class GetSelectedUnit : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetSelectedUnit() { }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }
            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            CUnit caster;
            rt.GetParam<CUnit>(parameters[0], out caster);
            if (caster == null)
            {
                // A null caster clears the result, so Value gives null.
                target = null;
                return;
            }

            // Other AI types, or a missing controller, leave target as the previous call set it
            // instead of clearing it.
            if (caster.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK)
            {
                if (caster.UnitAiMgr.AutoAttackAiCtrl != null)
                {
                    target = caster.Scene.GetUnit(caster.UnitAiMgr.AutoAttackAiCtrl.TargetUnitID);
                }
            }
            else if (caster.UnitAiMgr.AiType == EAiType.EAT_NPC)
            {
                if (caster.UnitAiMgr.NpcAiCtrl != null)
                {
                    target = caster.Scene.GetUnit(caster.UnitAiMgr.NpcAiCtrl.TargetUnitID);
                }
            }

            // A debug log entry records the selected unit's UnitID whenever one is found.
            if (target != null)
            {
                OBBENOR.CLogProcessor.Instance().LOG_DBG("Found selected unit {0}", target.UnitID);
            }
        }

        public object Value
        {
            get
            {
                return target;
            }
        }

        private IExpression[] parameters;
        private CUnit target;
    }
}

/*
 * Script function that creates a unit from a template ID and places it in the caster's scene. Init
 * accepts five or six arguments; the optional sixth picks the attribute source and defaults to
 * EAttributeFrom.Table. Execute creates the unit through the caster's UnitFactory, adds it at the
 * given position and direction, then sets its faction. The created unit is kept so Value can
 * return it to the script; it is null after any early exit or a factory failure.
 */
using core.script.expression;
using GameCore;
using OBBENOR;
using core.unit;
using core.process;
using core.skill;

namespace core.script.function
{
    [Document(Name = "SummonUnit", Prototype = "SummonUnit(var $tid, var $pos, var $dir, var $caster, var $factionID, var $attrFrom)",
        Description = "召唤NPC或侠客",
        Return = "创建出来的Unit对象",
        Parameters = "tid: NPC的模板ID，pos：子弹初始位置，dir：子弹初始方向，$caster：施法者，factionID：NPC的阵营ID，attrFrom：属性来源（EAttributeFrom枚举，默认来自表格）",
        Example = "SummonUnit(10001, GetUnitPos($caster), GetUnitDirection($caster), $caster, GetFactionID($caster)+100, EAttributeFrom.Table)")]
    public class SummonUnit : IExpression, IFunction
    {
        private IExpression[] parameters;
        /// <summary>
        /// Result of the last Execute; it is cleared first, so a skipped or failed summon returns
        /// null rather than a previous unit.
        /// </summary>
        private CUnit npc;

        public SummonUnit()
        {

        }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 5 && parameters.Length != 6)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            npc = null;

            Process curProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if ((curProcess is CastSkillProcess) && (curProcess as CastSkillProcess).Stage == SkillSource.Server)
            { // 为客户端和服务器的逻辑差异导致的问题，需要服务器的流程中断执行
                return;
            }

            uint tableID;
            rt.GetParam(parameters[0], out tableID);

            FloatVector3 pos;
            rt.GetParam(parameters[1], out pos);

            float dir;
            rt.GetParam(parameters[2], out dir);

            CUnit caster;
            rt.GetParam(parameters[3], out caster);
            if (caster == null)
            {
                return;
            }

            ushort factionID;
            rt.GetParam(parameters[4], out factionID);

            // Five-argument calls keep this default; Init rejects every other count, so index 5
            // exists only when there are six arguments.
            EAttributeFrom attrFrom = EAttributeFrom.Table;
            if (parameters.Length >= 6)
            {
                rt.GetParam(parameters[5], out attrFrom);
            }

            npc = caster.Core.UnitFactory.CreateUnit(tableID, caster, attrFrom);
            if (npc != null)
            {
                caster.Core.Scene.AddUnit(npc, pos, dir, false);
                // The faction is set after AddUnit, so the scene receives the unit before its
                // faction ID changes.
                npc.FactionID = factionID;
                // 召唤物不参与战斗结束后的数据统计，所以将其originalFactionID设置为自己
                npc.OriginalFactionID = npc.FactionID;

                OBBENOR.CLogProcessor.Instance().LOG_DBG("Unit {0} summon unit {1}, UnitID {2}, attr from {3}",
                                                            caster.UnitID, tableID, npc.UnitID, attrFrom);
            }
            else
            {
                OBBENOR.CLogProcessor.Instance().LOG_DBG("Unit {0} summon unit {1}, fail",
                                                            caster.UnitID, tableID);
            }
        }

        public object Value
        {
            get
            {
                return npc;
            }
        }


    }
}

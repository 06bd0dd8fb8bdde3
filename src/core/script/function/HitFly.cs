/*
 * Script function that knocks a unit up: Execute checks the current process, reads all five
 * arguments, refuses targets whose template forbids it, answers Rigid targets with a
 * UnitRigidMessage, and otherwise posts a SkillHitFlyMessage carrying caster, target, destination
 * and both durations, then interrupts the target's skill through its LearnedSkill component. Value
 * returns the distance as a float.
 */
using GameCore;
using core.unit;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "HitFly", Prototype = "HitFly(var $unit, var $direction, var $distance, var $moveDuration, var $totalDuration)",
        Description = "击飞目标", Parameters = "unit: 被击飞的目标；direction: 击飞方向；distance: 击飞距离；moveDuration: 击飞时间；totalDuration: 总时间",
        Example = "HitFly($target, 0, 10, 100, 150)")]
    public class HitFly : IFunction
    {
        IExpression[] parameters;
        double distance;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 5)
                return false;

            this.parameters = parameters;

            return true;
        }

        #endregion

        #region IStatement 成员

        public void Execute(Runtime rt)
        {
            // Stays null unless the current process is a CastSkillProcess, whose Caster is then
            // passed as the message source.
            GameCore.CUnit castSkillUnit = null;

            var proc = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (proc is global::core.process.CastSkillProcess)
            {
                // In the Server stage of a cast the call does nothing, not even argument
                // evaluation.
                if ((proc as global::core.process.CastSkillProcess).Stage == global::core.skill.SkillSource.Server)
                {
                    return;
                }
                castSkillUnit = (proc as global::core.process.CastSkillProcess).Caster;
            }

            GameCore.CUnit hittedUnit;
            rt.GetParam<GameCore.CUnit>(parameters[0], out hittedUnit);
            // Unlike HitBack, all arguments are read here before the target is validated, so their
            // expressions run even when the unit is rejected below.
            float angle;
            rt.GetParam<float>(parameters[1], out angle);
            rt.GetParam<double>(parameters[2], out this.distance);
            float moveDuration;
            rt.GetParam<float>(parameters[3], out moveDuration);
            float totalDuration;
            rt.GetParam<float>(parameters[4], out totalDuration);

            if (hittedUnit == null || !hittedUnit.UnitTemplate.AllowHitFly)
            {
                return;
            }

            UnitStatus status = hittedUnit.GetComponent(EUnitComponentType.Status) as UnitStatus;
            // Only Rigid blocks the move here; there is no Solid check as in HitBack.
            if (status != null && status[EUnitStatus.Rigid])
            {
                UnitRigidMessage rigid = new UnitRigidMessage(hittedUnit);
                hittedUnit.Core.MessageDispatcher.PostMessage(rigid);
                OBBENOR.CLogProcessor.Instance().LOG_DBG("HitFly unit {0} fail in status Rigid", hittedUnit.UnitID);
                return;
            }

            FloatVector3 pos = CGeometry2D.MoveByVec(hittedUnit.Position.Coordinate, CGeometry2D.GetFaceVecByAngle(angle), (float)distance);

            global::core.skill.SkillHitFlyMessage hitFly = new global::core.skill.SkillHitFlyMessage(castSkillUnit, hittedUnit, pos, moveDuration, totalDuration);
            hittedUnit.Core.MessageDispatcher.PostMessage(hitFly);
            
            // interrupt skill
            global::core.skill.ILearnedSkill ls = hittedUnit.GetComponent(EUnitComponentType.LearnedSkill) as global::core.skill.ILearnedSkill;
            // Runs only after the message is posted; a unit without a LearnedSkill component is
            // still sent the message but has nothing interrupted.
            if (ls != null)
            {
                ls.InterruptSkill();
            }

            OBBENOR.CLogProcessor.Instance().LOG_DBG("HitFly Unit {0}, [{1}, {2}] --> [{3}, {4}]", hittedUnit.UnitID, hittedUnit.Position.Coordinate.m_fX, hittedUnit.Position.Coordinate.m_fZ, pos.m_fX, pos.m_fZ);
        }

        #endregion

        public object Value
        {
            get { return (float)this.distance; }
        }
    }
}

/*
 * Script function that knocks a unit back: Execute checks the current process, resolves the
 * target, refuses targets whose template disallows knock-back or that are Solid, answers Rigid
 * targets with a UnitRigidMessage, and otherwise computes a destination from direction and
 * distance and posts a SkillHitBackMessage with caster and duration. The unit is not moved here;
 * the effect is the posted message. Value returns the latest distance as a float.
 */
using GameCore;
using core.process;
using core.skill;
using core.unit;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "HitBack", Prototype = "HitBack(var $unit, var $direction, var $distance, var $duration)",
        Description = "击退目标", Parameters = "unit: 被击退的目标；direction: 击退方向；distance: 击退距离；duration: 击退时间",
        Example = "HitBack($target, 0, 10, 100)")]
    public class HitBack : IFunction
    {
        IExpression[] parameters;
        double distance;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 4)
                return false;

            this.parameters = parameters;

            return true;
        }

        #endregion

        #region IStatement 成员

        public void Execute(Runtime rt)
        {
            // Reset so that every early return leaves Value at 0; the distance argument is only
            // read near the end.
            this.distance = 0;
            CUnit castSkillUnit = null;

            var proc = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            // Inside a CastSkillProcess the caster becomes the message source, while any other
            // process leaves it null; a Stage equal to SkillSource.Server stops the call with no
            // effect.
            if (proc is CastSkillProcess)
            {
                if ((proc as CastSkillProcess).Stage == SkillSource.Server)
                {
                    return;
                }
                castSkillUnit = (proc as CastSkillProcess).Caster;
            }

            CUnit hittedUnit;
            rt.GetParam<CUnit>(parameters[0], out hittedUnit);

            if (hittedUnit == null || !hittedUnit.UnitTemplate.AllowHitBackword)
            {
                OBBENOR.CLogProcessor.Instance().LOG_DBG("HitBack unit {0} fail. AllowHitBackword: {1}",
                    hittedUnit == null ? 0 : hittedUnit.UnitID,
                    hittedUnit == null ? true : hittedUnit.UnitTemplate.AllowHitBackword);
                return;
            }

            UnitStatus status = hittedUnit.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (status != null)
            {
                // Solid is checked before Rigid, so a unit in both states only gets the debug log
                // and no message.
                if (status[EUnitStatus.Solid])
                {
                    OBBENOR.CLogProcessor.Instance().LOG_DBG("HitBack unit {0} fail in status Solid", hittedUnit.UnitID);
                    return;
                }
                else if (status[EUnitStatus.Rigid])
                {
                    UnitRigidMessage rigid = new UnitRigidMessage(hittedUnit);
                    hittedUnit.Core.MessageDispatcher.PostMessage(rigid);
                    return;
                }
            }

            double angle;
            rt.GetParam<double>(parameters[1], out angle);
            rt.GetParam<double>(parameters[2], out this.distance);
            float duration;
            rt.GetParam<float>(parameters[3], out duration);

            // The destination is the current coordinate moved along the face vector that
            // GetFaceVecByAngle gives for the angle, by the distance cast to float; the double
            // angle is narrowed to float first.
            FloatVector3 pos = CGeometry2D.MoveByVec(hittedUnit.Position.Coordinate, CGeometry2D.GetFaceVecByAngle((float)angle), (float)distance);

            SkillHitBackMessage hitBack = new SkillHitBackMessage(castSkillUnit, hittedUnit, pos, duration);
            hittedUnit.Core.MessageDispatcher.PostMessage(hitBack);
            OBBENOR.CLogProcessor.Instance().LOG_DBG("HitBack Unit {0}, distance {5}, [{1}, {2}] --> [{3}, {4}]",
                                                    hittedUnit.UnitID, hittedUnit.Position.Coordinate.m_fX, hittedUnit.Position.Coordinate.m_fZ, pos.m_fX, pos.m_fZ, distance);
        }

        #endregion

        public object Value
        {
            get { return (float)this.distance; }
        }
    }
}

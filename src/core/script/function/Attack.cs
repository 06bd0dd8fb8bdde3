/*
 * Script function that applies one hit of damage from a caster to a target and reports the HP
 * change. It runs only while the current process is a CastSkillProcess that is not in its Server
 * stage. It reads six arguments and scales the damage by two restriction coefficients of the
 * caster against the target. The target's DamageShield absorbs what it can, and the rest comes off
 * the target's HP. A SkillHitMessage is posted, and then the caster's OnAttack and the target's
 * OnBeAttacked hooks run with that message. Value returns the HP change from the most recent
 * Execute.
 */
namespace core.script.function
{
    using System;
    using core.script.expression;
    using core.script.statement;
    using GameCore;
    using core.unit;
    using core.skill;
    using core.process;

    /// <summary>
    /// 攻击（先计算减伤，然后造成伤害，然后执行攻击后的技能效果和攻击后的技能效果）
    /// </summary>
    [Document(Name = "Attack", Prototype = "Attack(var $caster, var $target, var $damage, var $damageType, var $presentID, var $skillResult)",
        Description = "攻击目标", Return = "目标的HP变化",
        Parameters = "caster: 施法者，target: 目标，damage: 伤害值，damageType: EDamageType伤害类型，presentID: 表现ID，skillResult: ESkillResult技能结果",
        Example = "Attack($caster, $target, 100, EDamageType.Physical, 110, ESkillResult.Mortal)")]
    public class Attack : IFunction
    {
        IExpression[] parameters;
        /// <summary>
        /// HP change from the last Execute; negative when damage lands. It is reset at the start of
        /// every Execute, so any early return reports 0.
        /// </summary>
        int hpChanged = 0;

        #region IFunction Members

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 6)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            hpChanged = 0;

            Process process = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            // The hit message needs the cast's Skill and SkillLevel, so outside a CastSkillProcess
            // nothing happens.
            if (!(process is CastSkillProcess))
            {
                return;
            }

            CastSkillProcess cp = process as CastSkillProcess;
            if (cp.Stage == SkillSource.Server)
            {
                // 客户端不用执行，因为服务器会传一个更改属性的协议过来
                return;
            }

            CUnit caster, target;
            rt.GetParam<CUnit>(parameters[0], out caster);
            rt.GetParam<CUnit>(parameters[1], out target);

            // A missing caster or target ends the call before any argument past the first two is
            // read.
            if (caster == null || target == null)
            {
                return;
            }

            int damage;
            rt.GetParam<int>(parameters[2], out damage);

            EDamageType type;
            rt.GetParam<EDamageType>(parameters[3], out type);

            double presentID;
            // presentID is read as a double and truncated to int when the message is built.
            rt.GetParam<double>(parameters[4], out presentID);

            ESkillResult result;
            rt.GetParam<ESkillResult>(parameters[5], out result);

            // Both coefficients multiply the raw damage before any shield sees it. For example,
            // 100 with coefficients 1.2 and 0.5 gives 60.0, which the int cast turns into 60. The
            // cast truncates toward zero.
            damage = (int)((double)damage * caster.GetRestrictionCoef(target) * caster.GetQingYuanRestrictionCoef(target));

            // 减伤
            DamageShield shield = target.GetComponent(EUnitComponentType.DamageShield) as DamageShield;
            if (shield != null)
            {
                // The shield's out value replaces damage, so HP, the hit message and the log all
                // use the post-shield amount.
                shield.AbsorbDamage(type, damage, out damage);
            }

            // 计算目标HP
            IAttributes attributes = target.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // A target without an attribute component takes no damage, posts no message and fires
            // no hooks.
            if (attributes != null)
            {
                int oldHP = attributes[EAttribute.ATTR_HP];
                attributes[EAttribute.ATTR_HP] -= damage;
                // The change is read back after the write instead of taken as minus damage, so it
                // reflects the HP value the attribute store actually holds.
                hpChanged = attributes[EAttribute.ATTR_HP] - oldHP;

                // 造成伤害
                SkillHitMessage msg = new SkillHitMessage(caster, target, cp.Skill, cp.SkillLevel, damage, type, (int)presentID, result);
                // The message is posted before either hook runs, and both hooks receive this same
                // message object.
                caster.Core.MessageDispatcher.PostMessage(msg);

                // 技能效果：攻击后
                OBBENOR.CLogProcessor.Instance().LOG_DBG("Unit {0}({4}) attack target {1}({5}), damage {2}, result {3}", caster.UnitID, target.UnitID, damage, result, caster.UnitTemplate.ID, target.UnitTemplate.ID);
                ILearnedSkill casterSkill = caster.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
                if (casterSkill != null)
                {
                    // The caster's hook runs before the target's, so its effects are in place when
                    // OnBeAttacked runs.
                    casterSkill.OnAttack(msg, 0);
                }

                ILearnedSkill targetSkill = target.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
                targetSkill = target.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
                if (targetSkill != null)
                {
                    targetSkill.OnBeAttacked(msg);
                }
            }
        }

        public object Value
        {
            get
            {
                return hpChanged;
            }
        }

        #endregion
    }
}

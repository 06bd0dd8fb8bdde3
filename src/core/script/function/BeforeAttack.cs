/*
 * Script function that runs the pre-attack skill hooks for a caster and target pair. Init needs
 * exactly two arguments. Execute reads both as units and does nothing if either is null. Otherwise
 * it calls the caster's OnBeforeAttack with the target, then the target's OnBeforeBeAttacked with
 * the caster, each only when that unit has a learned-skill component. Unlike Attack, it does not
 * check the current process, and Value throws.
 */
namespace core.script.function
{
    using System;
    using core.script.expression;
    using core.script.statement;
    using GameCore;
    using core.skill;
    using core.unit;

    /// <summary>
    /// 执行攻击前的相关效果
    /// </summary>
    [Document(Name = "BeforeAttack", Prototype = "BeforeAttack(var $caster, var $target)",
        Description = "执行攻击前效果",
        Parameters = "caster: 施法者，target: 目标",
        Example = "Attack($caster, $target)")]
    public class BeforeAttack : IFunction
    {
        IExpression[] parameters;

        #region IFunction Members

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            CUnit caster, target;
            rt.GetParam<CUnit>(parameters[0], out caster);
            rt.GetParam<CUnit>(parameters[1], out target);

            if (caster == null || target == null)
            {
                return;
            }            

            // 攻击前技能效果：自己
            ILearnedSkill casterSkill = caster.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            // The caster side runs first, so whatever it changes is already in place when the
            // target's hook runs.
            if (casterSkill != null)
            {
                casterSkill.OnBeforeAttack(target);
            }

            // 攻击前技能效果：对方
            ILearnedSkill targetSkill = target.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (targetSkill != null)
            {
                targetSkill.OnBeforeBeAttacked(caster);
            }
        }

        public object Value
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }
}

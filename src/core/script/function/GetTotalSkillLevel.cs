/*
 * Script function that returns the sum of all skill levels recorded for a hero template. The
 * argument is read as a HeroInfo, and its m_dwTemplateID is passed to the account's
 * HeroDevelop.GetTotalSkillLevel. The total therefore depends on the template ID, not on the
 * HeroInfo object itself.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 获得一个英雄的所有技能等级之和脚本函数
    /// </summary>
    [DocumentAttribute(Name = "GetTotalSkillLevel",
                       Prototype = "GetTotalSkillLevel(var $templateID)",
                       Description = "获得目标的所有技能等级之和",
                       Return = "技能等级之和数字",
                       Parameters = "templateID: 英雄模板id",
                       Example = "GetTotalSkillLevel(1)")]
    public class GetTotalSkillLevel : IExpression, IFunction
    {   /// <summary>
        /// 构造函数
        /// </summary>
        public GetTotalSkillLevel() { }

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
            // Reset so that a null HeroInfo returns 0 rather than a total from an earlier call.
            value = 0;
            HeroInfo hero = null;
            rt.GetParam<HeroInfo>(parameters[0], out hero);
			if (hero == null)
			{
				return;
			}

            value = CSingletonCore.Instance().Core.Account.HeroDevelop.GetTotalSkillLevel(hero.m_dwTemplateID);
        }

        public object Value
        {
            get
            {
                return value;
            }
        }

        private int value;
        private IExpression[] parameters;
    }
}

/*
 * Script function that looks up a hero's initial value for one attribute. It takes a HeroInfo and
 * an EAttribute, then queries the account's HeroDevelop data with the hero's template ID. The
 * result therefore depends on the template, not on the hero's current stats.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 获得一个英雄的初始属性值脚本函数
    /// </summary>
    [DocumentAttribute(Name = "GetInitAttrValue",
                       Prototype = "GetInitAttrValue(var $heroInfo, var $attr)",
                       Description = "获得role.txt中的初始属性值",
                       Return = "初始属性值",
                       Parameters = "$heroInfo：需要获得的目标, $attr: 属性枚举",
                       Example = "GetInitAttrValue($heroInfo, var $attr)")]
    public class GetInitAttrValue : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetInitAttrValue() { }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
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
                return result;
            }
        }

        public void Execute(Runtime rt)
        {
            result = 0;

            HeroInfo hero;
            rt.GetParam<HeroInfo>(parameters[0], out hero);
            // With a null hero the attribute argument is never evaluated, and the result stays 0.
            if (hero == null)
            {
                return;
            }

            EAttribute attr;
            rt.GetParam<EAttribute>(parameters[1], out attr);
            // Only m_dwTemplateID of the HeroInfo is used, so two heroes with the same template
            // give the same value.
            result = CSingletonCore.Instance().Core.Account.HeroDevelop.GetInitAttrValue(hero.m_dwTemplateID, attr);
        }

        private IExpression[] parameters;
        private int result;
    }
}

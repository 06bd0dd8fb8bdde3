/*
 * Script function that reads a HeroInfo from its single argument and returns that hero's
 * m_wKungfuLevel value as a ushort. Execute caches the value, and Value returns it until the next
 * Execute.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 获得一个英雄的功夫等级脚本函数
    /// </summary>
    [DocumentAttribute(Name = "GetHeroKungfuLevel",
                       Prototype = "GetHeroKungfuLevel(var $heroInfo)",
                       Description = "获得目标的星级",
                       Return = "星级数字",
                       Parameters = "$heroInfo：需要获得的目标",
                       Example = "GetHeroKungfuLevel($heroInfo)")]
    public class GetHeroKungfuLevel : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetHeroKungfuLevel() { }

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
                return level;
            }
        }

        public void Execute(Runtime rt)
        {
            // Reset before reading so that a null HeroInfo returns 0 instead of the level of a
            // hero from an earlier call.
            level = 0;
            HeroInfo hero;
            rt.GetParam<HeroInfo>(parameters[0], out hero);
            if (hero == null)
            {
                return;
            }
			
            level = hero.m_wKungfuLevel;
        }

        private IExpression[] parameters;
        /// <summary>
        /// Holds the result between Execute and Value. A value of 0 means either no hero was given
        /// or its level field is 0.
        /// </summary>
        private ushort level;
    }
}

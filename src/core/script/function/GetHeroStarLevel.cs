/*
 * Script function that finds a star level from either a unit or a bare hero template ID. Execute
 * first tries to read the argument as a CUnit and, if that fails, falls back to the account's
 * HeroDevelop lookup by template ID. A unit that is not a hero counts as star level 1. A hero's
 * level comes either from the account's hero development data or from the unit's own HeroInfo,
 * depending on whether the unit shares the current hero's account.
 */
using System;
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 获得一个目标的星级脚本函数
    /// </summary>
    [DocumentAttribute(Name = "GetHeroStarLevel",
                       Prototype = "GetHeroStarLevel(var $unit, [var $tid])",
                       Description = "获得目标的星级",
                       Return = "星级数字",
                       Parameters = "unit：需要获得的目标；tid: 需要获取的英雄ID，如果不填，就获取第一参数的星级",
                       Example = "GetHeroStarLevel($target)或者GetHeroStarLevel($target, 101)")]
    public class GetHeroStarLevel : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetHeroStarLevel() { }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1 && parameters.Length != 2)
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
            level = 0;
			
			CUnit unit = null;
			
			try
			{
            	rt.GetParam<CUnit>(parameters[0], out unit);
			}
			catch (InvalidCastException)
			{
				// Only a one-argument call treats a non-unit first argument as a template ID. With
				// two arguments, unit stays null and the result is 0.
				if (parameters.Length == 1)
				{
					uint templateID = 0;
					rt.GetParam<uint>(parameters[0], out templateID);
					level = CSingletonCore.Instance().Core.Account.HeroDevelop.GetHeroStarLevel(templateID);
					
					return;
				}
			}
            if (unit == null)
            {
                return;
            }

            uint id = unit.UnitTemplate.ID;
            // A second argument replaces the template ID. For example, GetHeroStarLevel($target,
            // 101) looks up hero 101 instead of the target's own template.
            if (parameters.Length >= 2)
            {
                rt.GetParam<uint>(parameters[1], out id);
            }

            if (unit.UnitTemplate.nUnitType != EUnitType.EUT_HERO) //不是英雄，就返回1
            {
                level = 1;
                return;
            }

            CUnit curHero = CSingletonCore.Instance().Core.Account.CurHero;
            // An id of 0 leaves level at 0.
            if (id != 0) //取指定英雄id的星级
            {
                // If the unit is on the same account as the current hero, the account data is
                // queried with id. For any other account, the unit's own HeroInfo star level is
                // used, and id plays no part.
                if (curHero != null && curHero.AccountID == unit.AccountID)
                {
                    level = CSingletonCore.Instance().Core.Account.HeroDevelop.GetHeroStarLevel(id);
                }
                else
                {
                    level = unit.HeroInfo.m_wStarLevel;
                }
            }
        }

        private IExpression[] parameters;
        private ushort level;
    }
}

/*
 * Produces the list of hero units taking part in battle for the local account. If the system team
 * manager has a team containing the account's ID, the heroes of every role in that team go into a
 * new list, in role order. Otherwise the account's own BattleHeros list is returned.
 */
using System;
using System.Collections.Generic;
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
	/// <summary>
	/// 获得已选择的英雄对象
	/// </summary>
	[Document(Name = "GetBattleRoles", Prototype = "GetBattleRoles()", Description = "获得已选择的侠客对象集合，可用于foreach语句中", Return = "侠客对象集合", Example = "GetBattleRoles()")]
	public class GetBattleRoles : core.script.expression.IExpression, IFunction, IStatement
	{
		public GetBattleRoles()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			return true;
		}

		public Object Value
		{
			get { return this.roles; }
		}

		public void Execute(Runtime rt)
		{
			CTeamInfoMgr teamInfoMgr = CSingletonCore.Instance().Core.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_SYSTEM_TEAM);
			
			if (null != teamInfoMgr) 
			{
				CTeamInfo teamInfo = teamInfoMgr.GetTeamInfoByRoleID(CSingletonCore.Instance().Core.Account.GetAccountID());
				
				if (null != teamInfo) 
				{
					List<ulong> roleIDs = new List<ulong>();
					
					teamInfo.GetRoleIDList(roleIDs);

					this.roles = new List<CUnit>();

					foreach (ulong roleId in roleIDs)
					{
						this.roles.AddRange(CSingletonCore.Instance().Core.UnitFactory.GetHeroList(roleId));	
					}

					// Returning here skips the fallback, so a found team is used even if it yields
					// no heroes.
					return;
				}
			} 
			
			this.roles = CSingletonCore.Instance().Core.Account.BattleHeros;
		}

		private List<CUnit> roles;
	}
}

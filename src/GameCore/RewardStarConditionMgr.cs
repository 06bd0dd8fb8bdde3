/*
 * Decides reward-star conditions for a room scene. Each RewardStarCondition subclass reports a
 * name and checks one rule against the CRoomSceneController and its scene, using string arguments.
 * RewardStarConditionMgr.Init registers one instance of each under its lowercased, trimmed name.
 * Check then splits a command string into a function name and arguments with
 * StringUtility.ParseFunc, looks the name up ignoring case and returns that condition's result.
 * Unknown names, unparsable commands and failed checks all yield false.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;
using core;
using core.unit;
using System.Globalization;

namespace GameCore
{
	/// <summary>
	/// 胜利条件
	/// </summary>
	public abstract class RewardStarCondition
	{
		public abstract string GetName();
		/// <summary>
		/// Args holds the parsed command arguments. Each subclass decides how many it needs and
		/// returns false on the wrong count; where it calls Parse directly, non-numeric text throws
		/// out of Check.
		/// </summary>
		public abstract bool Check(CRoomSceneController pRoomSceneController, string[] Args);
	}
	
	/// <summary>
	/// 成功
	/// </summary>
	public class WinCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "Win";
		}
		
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			return pRoomSceneController.Win;
		}
	}
	
	/// <summary>
	/// 成功前所有英雄均没有死亡
	/// </summary>
	public class NoHeroDeadCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "NoHeroDead";
		}
		
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			// Passes only when the battle statistics record zero hero deaths.
			if (pRoomSceneController.Scene.BattleStatisticalData.HeroDeadCount == 0)
			{
				return true;
			}
			return false;
		}
	}

	public class LimitTimeWinCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "LimitTimeWin";
		}

		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			if (Args.Length <= 0)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("LimitTimeWin::Check, Arg error!");
				return false;
			}
			
			uint nLeftTime = 0;
			try
			{
				// Args[0] is a number of minutes. uint.Parse throws on non-numeric or negative
				// text, and the catch turns that into a logged false.
				nLeftTime = uint.Parse(Args[0]);
			}
			catch (System.Exception e)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("LimitTimeWin::Check, Arg error!");
				return false;
			}

			nLeftTime = nLeftTime * 60;
			// Multiplies the minutes by 60 and subtracts the result from the map's keep time,
			// giving the most time that may elapse. Example: keep time 600 and Args[0] = "3" give
			// 600 - 180 = 420.
			nLeftTime = pRoomSceneController.Scene.MapCfg.m_dwKeepTime - nLeftTime;

			uint dwNowTickCount = pRoomSceneController.Scene.Core.FrameBeginTime;
			uint dwStartTickCount = pRoomSceneController.Scene.BattleStatisticalData.BeginTickCount;

			if (dwStartTickCount <= dwNowTickCount)
			{
				uint dwTickCount = dwNowTickCount - dwStartTickCount;
				// Elapsed ticks are compared with the limit times 1000. With a limit of 420, an
				// elapsed 400000 passes and 430000 fails.
				if (dwTickCount > nLeftTime * 1000)
				{
					return false;
				}

				return true;
			}

			// When the start tick is later than the current frame time no elapsed span is
			// computed, and the condition passes.
			return true;
		}
	}

	public class WinHPCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "HP";
		}

		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			if (Args.Length <= 0)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("WinHPCondition::Check, Arg error!");
				return false;
			}

			// 英雄血量条件
			double dPercent = 0.0d;
			try
			{
				// Args[0] is a percentage parsed with the invariant culture, so '.' is the decimal
				// separator. It is then scaled to a fraction, e.g. "50" becomes 0.5.
				dPercent = double.Parse(Args[0], CultureInfo.InvariantCulture);
				dPercent /= 100;
			}
			catch (System.Exception e)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("WinHPCondition::Check, Arg error!");
				return false;
			}

			// 获取当前英雄的HP
			int nHP = 0;
			int nMaxHP = 0;
			// HP and max HP are summed across all battle heroes, so the ratio covers the team as a
			// whole: heroes at 300/1000 and 250/500 give 550/1500 ≈ 0.367.
			List<CUnit> Heros = pRoomSceneController.Scene.Core.Account.BattleHeros;
			for (int i = 0; i < Heros.Count; ++i)
			{
				IAttributes oAttributes = Heros[i].GetComponent(EUnitComponentType.Attribute) as IAttributes;
				nHP += oAttributes[EAttribute.ATTR_HP];
				nMaxHP += oAttributes[EAttribute.ATTR_MAX_HP];
			}

			double dNowPercent = nHP * 1.0d / nMaxHP;
			// The tolerance keeps a ratio equal to the target up to rounding from failing. With
			// the example above, 0.367 against 0.5 fails.
			if (dNowPercent < dPercent - 0.00001d)
			{
				return false;
			}

			return true;
		}
	}

	public class NpcBuffWhenDieCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "NpcBuffWhenDie";
		}

		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			// Needs exactly three arguments: a monster type ID, a buff level and a buff add value,
			// all forwarded to the scene.
			if (Args.Length != 3)
			{
				return false;
			}

			uint dwMonsterTypeID = UInt32.Parse(Args[0]);
			ushort nBuffLevel = UInt16.Parse(Args[1]);
			ushort nBuffAdd = UInt16.Parse(Args[2]);
			return pRoomSceneController.Scene.CheckNpcBuffWhenDie(dwMonsterTypeID, nBuffLevel, nBuffAdd);
		}
	}

	public class NpcSurvivalCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "NpcSurvival";
		}

		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			if (Args.Length != 1)
			{
				return false;
			}

			uint dwNpcID = UInt32.Parse(Args[0]);
			return pRoomSceneController.Scene.CheckNpcSurvival(dwNpcID);
		}
	}
	
	public class CheckNpcHPCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "CheckNpcHP";
		}
		
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			if (Args.Length != 2)
			{
				return false;
			}
			
			uint dwNpcID = UInt32.Parse(Args[0]);
			int hp = System.Int32.Parse(Args[1]);
			return pRoomSceneController.Scene.CheckNpcHP(dwNpcID, hp);
		}
	}

	public class CheckNpcKilledByPlayerCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "CheckNpcKilledByPlayerCondition";
		}

		/// <summary>
		/// Returns the kill check result for the NPC given as the one argument.
		/// </summary>
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			if (Args.Length != 1)
			{
				return false;
			}

			uint dwNpcID = uint.Parse(Args[0]);

			return pRoomSceneController.Scene.CheckNpcKilledByPlayer(dwNpcID);
		}
	}

	public class KilledEnemyCountCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "KilledEnemyCountCondition";
		}

		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			if(Args.Length >= 2)
			{
				uint dwNpcID = uint.Parse(Args[0]);
				uint dwNum = uint.Parse(Args[1]);

				// Passes false as the second flag, unlike KilledByPlayerCount, which passes true
				// to the same call. The check passes once the kill count reaches Args[1].
				uint dwKilledNum = pRoomSceneController.Scene.GetKilledNpcCount(dwNpcID, false);
				
				return dwKilledNum >= dwNum;
			}
			
			return false;
		}
	}

	public class KilledAnyEnemyCountCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "KilledAnyEnemyCountCondition";
		}

		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			if(Args.Length >= 1)
			{
				uint dwNum = uint.Parse(Args[0]);

				// Counts kills across all NPC IDs rather than for one ID.
				uint dwKilledNum = pRoomSceneController.Scene.GetKilledNpcCount(true);

				return dwKilledNum >= dwNum;
			}

			return false;
		}
	}

    public class CKillNoSpecifiedNpcCondition : RewardStarCondition
    {
        public override string GetName()
        {
            return "KillNoSpecifiedNpc";
        }

        public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
        {
            if (Args.Length != 1)
            {
                return false;
            }

            uint dwNpcID = UInt32.Parse(Args[0]);
            uint dwKilledNum = pRoomSceneController.Scene.GetKilledNpcCount(dwNpcID, false);
            // Passes only if no NPC with the given ID was killed.
            return dwKilledNum == 0;
        }
    }
	
	public class DeadHeroesCountCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "DeadHeroesCount";
		}
		
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			if (Args.Length != 1)
			{
				return false;
			}
			
			uint dwDeadHeroesCount = uint.Parse(Args[0]);
			uint dwNowDeadCount = 0;

			int nHeroSize = pRoomSceneController.Scene.Core.Account.BattleHeros.Count;
			for (int i = 0; i < nHeroSize; ++i)
			{
				CUnit pHero = pRoomSceneController.Scene.Core.Account.BattleHeros[i];
				// Units whose attribute component is not an Attributes instance are skipped and
				// are not counted as dead.
				Attributes oHeroAttri = pHero.GetComponent(EUnitComponentType.Attribute) as Attributes;
				if (oHeroAttri == null)
				{
					continue;
				}

				if (oHeroAttri.IsDead)
				{
					dwNowDeadCount += 1; 
				}
			}
			
			// Passes when at most Args[0] heroes are dead right now; with "1" and two dead heroes
			// it fails.
			return dwNowDeadCount <= dwDeadHeroesCount;
		}
	}

	public class HitByNpcCountCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "HitByNpcCount";
		}
		
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			if (Args.Length != 3)
			{
				return false;
			}
			
			uint dwNpcID = uint.Parse(Args[0]);
			uint lowbound = uint.Parse(Args[1]);
			uint toBound = uint.Parse(Args[2]);
            // Both bounds are inclusive, and an inverted range fails outright.
            if (lowbound > toBound)
            {
                return false;
            }
			
			uint nHandattackNum = pRoomSceneController.Scene.GetHitByNpcCount(dwNpcID);
            // Example: bounds 2 and 5 pass for 2 through 5 hits and fail for 6.
            if (nHandattackNum < lowbound || nHandattackNum > toBound)
            {
                return false;
            }
			
			return true;
		}
	}

	/// <summary>
	/// 到达跟随点数目
	/// Arg1 NPCID
	/// Arg2 Min到达数
	/// Arg3 Max到达数
	/// 也可以不带Arg1参数，表示全部保护目标
	/// 不带Arg3参数，表示保护目标全部到达，Max值为int最大值
	/// </summary>
	public class FollowPointArrivalCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "FollowPointArrival";
		}
		
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			// The bounds stay 0..0 unless two or three arguments are given.
			uint dwArrivalCount = 0;
			int lowbound = 0;
			int toBound = 0;

			// Three arguments are NPC ID, lower bound and upper bound. A bad ID falls back to 0, a
			// bad lower bound to 0 and a bad upper bound to int.MaxValue, and each fallback is
			// logged.
			if (Args.Length == 3)
			{
				uint dwNpcID;
				if(!uint.TryParse(Args[0], out dwNpcID))
				{
					CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition npcID err");
					dwNpcID = 0;
				}
				if(!int.TryParse(Args[1], out lowbound))
				{
					CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition lowBound err");
					lowbound = 0;
				}
				if(!int.TryParse(Args[2], out toBound))
				{
					CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition highBound err");
					toBound = Int32.MaxValue;
				}
				
				if (lowbound > toBound)
				{
					CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition lowBound bigger than highBound err");
					return false;
				}
				
				dwArrivalCount = pRoomSceneController.Scene.GetFollowPointArrivalCount(dwNpcID);
			}
			else if (Args.Length == 2)
			{
				// Two arguments are the lower and upper bound, applied to the parameterless
				// arrival count.
				if(!int.TryParse(Args[0], out lowbound))
				{
					CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition lowBound err");
					lowbound = 0;
				}
				if(!int.TryParse(Args[1], out toBound))
				{
					CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition highBound err");
					toBound = Int32.MaxValue;
				}
				
				if (lowbound > toBound)
				{
					CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition lowBound bigger than highBound err");
					return false;
				}
				
				dwArrivalCount = pRoomSceneController.Scene.GetFollowPointArrivalCount();
			}
			else
			{
				CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition arg count err");
			}
			
			// The uint count and int bounds are both widened to long before comparing, so a
			// negative lower bound admits every count. Example: bounds 1 and 3 pass a count of 2.
			return dwArrivalCount >= lowbound && dwArrivalCount <= toBound;
		}
	}

	/// <summary>
	/// 玩家击杀数量
	/// Arg1 NPCID
	/// Arg2 击杀数量
	/// Arg3 
	/// 常量值	类型
	/// 0	小于(<)
	/// 1	小于等于(<=)
	/// 2	等于(=)
	/// 3	大于等于(>=)
	/// 4	大于(>)
	/// </summary>
	public class KilledByPlayerCount : RewardStarCondition
	{
		public override string GetName()
		{
			return "KilledByPlayerCount";
		}
		
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			if(Args.Length < 2)
			{
				return false;
			}

			uint bound;
			uint monsterID;
			if(!uint.TryParse(Args[0], out monsterID))
			{
				CLogProcessor.Instance().LOG_CRI("KilledByPlayerCount npcID err");
				monsterID = 0;
			}
			
			if(!uint.TryParse(Args[1], out bound))
			{
				CLogProcessor.Instance().LOG_CRI("KilledByPlayerCount bound err");
				bound = 0;
			}

			uint killNum = pRoomSceneController.Scene.GetKilledNpcCount(monsterID, true);

			uint lessArg = 0;
			// Args[2] picks the comparison from the table above. When it is absent or unparsable,
			// lessArg is 0 (TryParse writes 0 on failure), which gives killNum < bound.
			if(Args.Length > 2 && !uint.TryParse(Args[2], out lessArg))
			{
				CLogProcessor.Instance().LOG_CRI("KilledByPlayerCount lessArg err");
			}
			
			// Example: Args "1001", "3", "3" with 4 player kills test 4 >= 3 and pass.
			if(lessArg == 0)
				return killNum < bound;
			if(lessArg == 1)
				return killNum <= bound;
			if(lessArg == 2)
				return killNum == bound;
			if(lessArg == 3)
				return killNum >= bound;
			if(lessArg == 4)
				return killNum > bound;

			// Operator codes above 4 always fail.
			return false;
		}
	}

	public class RewardStarConditionMgr
	{
		private CCore m_pCore;
		/// <summary>
		/// Keyed by lowercased, trimmed condition name; each value is the single instance
		/// registered by Init.
		/// </summary>
		private Dictionary<string, RewardStarCondition> m_oMapRewardStarCondition = new Dictionary<string, RewardStarCondition>();
		
		public RewardStarConditionMgr()
		{

		}

		/// <summary>
		/// Registers each condition in a fixed order and stops at the first failure, leaving the
		/// earlier ones registered. Registration fails only when two conditions normalize to the
		/// same name.
		/// </summary>
		public bool Init(CCore pCore)
		{
			// 初始化CCore
			m_pCore = pCore;

			if (!_Register(new WinCondition()))
			{
				return false;
			}

			if (!_Register(new NoHeroDeadCondition()))
			{
				return false;
			}

			if (!_Register(new LimitTimeWinCondition()))
			{
				return false;
			}

			if (!_Register(new WinHPCondition()))
			{
				return false;
			}

			if (!_Register(new CheckNpcHPCondition()))
			{
				return false;
			}

			if (!_Register(new NpcSurvivalCondition()))
			{
				return false;
			}

			if (!_Register(new NpcBuffWhenDieCondition()))
			{
				return false;
			}

			if (!_Register(new CheckNpcKilledByPlayerCondition()))
			{
				return false;
			}

			if (!_Register(new KilledEnemyCountCondition()))
			{
				return false;
			}

			if (!_Register(new KilledAnyEnemyCountCondition()))
			{
				return false;
			}

            if (!_Register(new CKillNoSpecifiedNpcCondition()))
            {
                return false;
            }
			
			if(!_Register(new DeadHeroesCountCondition()))
			{
				return false;
			}
			
			if(!_Register(new HitByNpcCountCondition()))
			{
				return false;
			}

			if (!_Register(new FollowPointArrivalCondition()))
			{
				return false;
			}

			if (!_Register(new KilledByPlayerCount()))
			{
				return false;
			}
			
			return true;
		}

		public bool Check(CRoomSceneController pRoomSceneController, string strCmd)
		{
            string strFuncName;
            string[] strArgs;

            // ParseFunc splits the command into a name and its argument strings; a command it
            // cannot parse counts as a failed condition.
            if(!StringUtility.ParseFunc(strCmd, out strFuncName, out strArgs))
            {
                return false;
            }

            RewardStarCondition oCondition = _GetRewardStarCondition(strFuncName);
            if(oCondition == null)
            {
                return false;
            }

            if(!oCondition.Check(pRoomSceneController, strArgs))
            {
                return false;
            }

            return true;
		}

		private RewardStarCondition _GetRewardStarCondition(string strConditionName)
		{
			string strProcessedConditionName = strConditionName;
			// Applies the same lowercasing and trimming as _Register, so lookups ignore case and
			// surrounding spaces, e.g. " win " finds WinCondition.
			strProcessedConditionName = strProcessedConditionName.ToLower().Trim();

			RewardStarCondition oRewardStarCondition = null;
			if (!m_oMapRewardStarCondition.TryGetValue(strProcessedConditionName, out oRewardStarCondition))
			{
				return null;
			}

			return oRewardStarCondition;
		}

		private bool _Register(RewardStarCondition oRewardStarCondition)
		{
			string strConditionName = oRewardStarCondition.GetName();

			string strProcessedConditionName = strConditionName;
			strProcessedConditionName = strProcessedConditionName.ToLower().Trim();

			RewardStarCondition oProcessedRewardStarCondition = null;
			// A name already present after normalization is rejected instead of replacing the
			// earlier entry, which makes Init return false.
			if (m_oMapRewardStarCondition.TryGetValue(strProcessedConditionName, out oProcessedRewardStarCondition))
			{
				return false;
			}

			m_oMapRewardStarCondition.Add(strProcessedConditionName, oRewardStarCondition);

			return true;
		}
	}
}

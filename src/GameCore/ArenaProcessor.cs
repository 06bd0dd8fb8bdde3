/*
 * Checks a hero team and enters either the arena map or the revenge map through CCore, then
 * reports the fight's result to the server with a one-field protocol. Both start methods run
 * CanStartArena first, so the team and arena-map checks also gate revenge.
 */
using System;
using System.Collections.Generic;
namespace GameCore
{
	public class ArenaProcessor
	{
		public ArenaProcessor(CCore pCore)
		{
			m_pCore = pCore;
			// The map ID from global config 1 replaces the field's initial value as soon as the
			// object is built.
			this.ArenaMapID = pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wArenaFightMap;
		}

		public bool CanStartArena(List<uint> heroTeam)
		{
			if (heroTeam == null)
			{
				return false;
			}
			// A team is valid with 1 to 4 heroes, and every hero must resolve on the account; one
			// unknown ID rejects the team.
			if (heroTeam.Count > 4 || heroTeam.Count < 1)
			{
				return false;
			}
			int i = 0;
			for (i = 0; i < heroTeam.Count; i++)
			{
				if (this.m_pCore.GetAccount().GetSingleHero(heroTeam[i]) == null)
				{
					return false;
				}
			}
			MapCfg map = this.m_pCore.MapTableMgr.GetMap(this.ArenaMapID);
			// The check reads ArenaMapID only, so StartRevenge passes when the arena map is an
			// offline or real arena, whatever FuChouMapID is.
			return map != null && (map.MapType == EMapType.EMT_OFFLINE_ARENA || map.MapType == EMapType.EMT_REAL_ARENA);
		}

		public bool StartArena(uint dwRank, List<uint> heroTeam)
		{
			if (!this.CanStartArena(heroTeam))
			{
				return false;
			}
			EnterSceneInfo enterSceneInfo = new EnterSceneInfo();
			enterSceneInfo.m_oVecHeroID = heroTeam;
			enterSceneInfo.m_dwRank = dwRank;
			return this.m_pCore.EnterScene((ushort)this.ArenaMapID, enterSceneInfo);
		}

		public bool StartRevenge(ulong qwEnemyAccountID, List<uint> heroTeam)
		{
			if (!this.CanStartArena(heroTeam))
			{
				return false;
			}
			EnterSceneInfo enterSceneInfo = new EnterSceneInfo();
			enterSceneInfo.m_oVecHeroID = heroTeam;
			enterSceneInfo.m_qwEnemyAccountID = qwEnemyAccountID;
			// Revenge enters FuChouMapID and sends the enemy account instead of a rank.
			return this.m_pCore.EnterScene(this.FuChouMapID, enterSceneInfo);
		}

		public bool FinishRevenge(bool bResult)
		{
			PtcC2GReq_FinishRevenge ptcC2GReq_FinishRevenge = new PtcC2GReq_FinishRevenge();
			ptcC2GReq_FinishRevenge.m_bResult = bResult;
			return this.m_pCore.SendProtocol(ptcC2GReq_FinishRevenge);
		}

		public bool FinishArena(bool bResult)
		{
			PtcC2GReq_FinishArena ptcC2GReq_FinishArena = new PtcC2GReq_FinishArena();
			ptcC2GReq_FinishArena.m_bResult = bResult;
			return this.m_pCore.SendProtocol(ptcC2GReq_FinishArena);
		}

		public ushort ArenaMapID = 8888;

		public ushort FuChouMapID = 59;

		private CCore m_pCore;
	}
}

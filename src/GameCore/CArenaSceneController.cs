using System;
using System.Collections.Generic;
using OBBENOR;
using core;
using core.message;
using core.unit;

namespace GameCore
{
    /// <summary>
    /// Runs a hero-against-hero map through its scene AI ("arenascene"). In the offline modes
    /// (offline arena, ZhengBa, TaoHua) the enemy team is built here from the enter-scene notice and
    /// both teams fight by themselves; in the online modes the server sends the enemy units.
    /// </summary>
    public class CArenaSceneController : CSceneController
    {
        private List<CUnit> m_oBattleHeros = new List<CUnit>();      // 敌方英雄
        private List<HeroInfo> m_oEnemyHeroInfo = new List<HeroInfo>();
        private ulong m_qwEnemyAccountID = 0;
        private bool m_bFinished = false;

        public CArenaSceneController(CCore pCore, CScene pScene)
            : base(pCore, pScene)
        {
        }

        protected override string GetAiName()
        {
            return "arenascene";
        }

        protected override void _UnInit()
        {
            m_oBattleHeros.Clear();
            m_oEnemyHeroInfo.Clear();
        }

        /// <summary>
        /// The enemy heroes this controller created.
        /// </summary>
        public List<CUnit> BattleHeros
        {
            get { return m_oBattleHeros; }
        }

        /// <summary>
        /// Total damage of the fight as the server counted it (ZhengBa).
        /// </summary>
        public uint AllDamage { get; set; }

        public bool IsRevenge { get; set; }

        /// <summary>
        /// The enemy team as the enter-scene notice described it.
        /// </summary>
        public List<HeroInfo> GetHeroTeamInfo()
        {
            return m_oEnemyHeroInfo;
        }

        private bool _IsOfflineArena()
        {
            EMapType eMapType = m_pScene.MapCfg.MapType;
            return eMapType == EMapType.EMT_OFFLINE_ARENA || eMapType == EMapType.EMT_ZHENGBA || eMapType == EMapType.EMT_TAOHUA;
        }

        public override void OnAfterEnterScene(NtfEnterSceneInfo oNtfEnterSceneInfo)
        {
            IsRevenge = oNtfEnterSceneInfo.m_bIsRevenge;
            m_qwEnemyAccountID = oNtfEnterSceneInfo.m_qwEnemyAccountID;
            m_oEnemyHeroInfo = new List<HeroInfo>(oNtfEnterSceneInfo.m_oEnemyHeros);
            m_oBattleHeros.Clear();
            if (!_IsOfflineArena())
            {
                return;
            }

            MapCfg pMapCfg = m_pScene.MapCfg;
            FloatVector3[] oPositions = new FloatVector3[] {
                pMapCfg.m_oEnemyPosition1, pMapCfg.m_oEnemyPosition2, pMapCfg.m_oEnemyPosition3, pMapCfg.m_oEnemyPosition4 };
            for (int i = 0; i < m_oEnemyHeroInfo.Count && i < oPositions.Length; i++)
            {
                CUnit pHero = m_pCore.UnitFactory.CreateHero(m_qwEnemyAccountID, m_oEnemyHeroInfo[i]);
                if (pHero == null)
                {
                    continue;
                }
                m_pCore.Account.SetFactionID(pHero, false);
                m_oBattleHeros.Add(pHero);
                m_pScene.AddUnit(pHero, oPositions[i], pMapCfg.m_fEnemyFaceTo, true);
            }
        }

        private static bool _IsDead(CUnit pUnit)
        {
            if (pUnit.UnitState == EUnitState.EUS_DEAD)
            {
                return true;
            }
            IAttributes oAttr = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            return oAttr != null && oAttr[EAttribute.ATTR_HP] <= 0;
        }

        /// <summary>
        /// Every enemy hero is dead: the ones built here, or in the online modes every hero of
        /// another account in the scene. False while there are none.
        /// </summary>
        public bool IsAllEnemyDead()
        {
            if (m_oBattleHeros.Count > 0)
            {
                for (int i = 0; i < m_oBattleHeros.Count; i++)
                {
                    if (!_IsDead(m_oBattleHeros[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            bool bHasEnemy = false;
            ulong qwMyAccountID = m_pCore.Account.GetAccountID();
            foreach (CUnit pUnit in m_pScene.GetAllUnits())
            {
                if (pUnit.UnitType != EUnitType.EUT_HERO || pUnit.AccountID == qwMyAccountID)
                {
                    continue;
                }
                bHasEnemy = true;
                if (!_IsDead(pUnit))
                {
                    return false;
                }
            }
            return bHasEnemy;
        }

        /// <summary>
        /// An enemy hero died; the scene AI hears of it.
        /// </summary>
        public override void OnHeroDead(CUnit pUnit)
        {
            FireEvent("OnHeroDead");
        }

        /// <summary>
        /// Ends an offline fight once: won when the enemy team is dead. Everyone stops, the client is
        /// told, and an arena or revenge fight reports its result.
        /// </summary>
        public void OnEndOfflineArena()
        {
            if (m_bFinished)
            {
                return;
            }
            m_bFinished = true;
            bool bWin = IsAllEnemyDead();
            m_pScene.StopSceneKeepPost();
            m_pScene.StopAllAi();
            if (bWin)
            {
                m_pCore.MessageDispatcher.PostMessage(new SuccessCampaignMessage());
            }
            else
            {
                m_pCore.MessageDispatcher.PostMessage(new FailCampaignMessage());
            }
            if (m_pScene.MapCfg.MapType == EMapType.EMT_OFFLINE_ARENA && m_pCore.GetArena() != null)
            {
                if (IsRevenge)
                {
                    m_pCore.GetArena().FinishRevenge(bWin);
                }
                else
                {
                    m_pCore.GetArena().FinishArena(bWin);
                }
            }
        }
    }
}

/*
 * Drives a ten-stage challenge mode on the client from a cloned data snapshot and from row 1 of
 * the TaoHua config table. Query methods read the snapshot to decide which stage is open, which
 * enemies can be fought and which small or big boxes can be picked. Action methods repeat those
 * checks before sending a protocol or RPC, and their return value only reflects whether the send
 * succeeded. The battle result is reported with per-hero HP ratios and skill SP. UpdateTaoHuaData
 * replaces the snapshot when the server answers.
 */
#region

using System;
using System.Collections.Generic;
using core;
using core.skill;
using core.unit;
using OBBENOR;

#endregion

namespace GameCore
{
    public class TaoHuaProcessor
    {
        /// <summary>
        /// Number of stages, and also the number of enemies a full snapshot must hold; it bounds
        /// every level and box index check.
        /// </summary>
        private const int m_nMaxTaoHuaEnemy = 10;

        /// <summary>
        /// Replaced by a clone in the constructor and by the passed instance in UpdateTaoHuaData.
        /// </summary>
        private TaoHuaData m_oData = new TaoHuaData();
        private readonly CTaoHuaChangeHpTimer m_pChangeHpTimer = new CTaoHuaChangeHpTimer();

        private CCore m_pCore;
        /// <summary>
        /// Cache of summed big-box rewards keyed by stage index; GetBigBaoBoxCfgs fills it on
        /// demand.
        /// </summary>
        private readonly Dictionary<int, DropConf> m_bigBaoBoxCfgs = new Dictionary<int, DropConf>();
        /// <summary>
        /// Per-stage list: a nonzero entry means that stage has a big box, and the value is the
        /// drop level matched against drop table rows.
        /// </summary>
        private List<int> m_nBigBoxAfterLevel;
        /// <summary>
        /// Count of nonzero entries in m_nBigBoxAfterLevel; IsAllOver compares it with the number
        /// of claimed big boxes.
        /// </summary>
        private int m_nBigBoxCount;
        private int m_nBaoBoxCount;
        /// <summary>
        /// Per-stage list for small boxes; a nonzero entry means a small box exists at that index.
        /// </summary>
        private List<int> m_nDropAfterLevel;
        private int m_nOpenHighCost;
        /// <summary>
        /// Map ID per stage, indexed by level in IsLevelOpen and StartTaoHua.
        /// </summary>
        private List<ushort> m_nMapID;

        public TaoHuaProcessor(CCore pCore, TaoHuaData oData)
        {
            m_oData = (TaoHuaData) oData.Clone();
            m_pCore = pCore;

            // If row 1 is missing, the constructor returns here, so the config lists stay null and
            // the HP timer is never bound.
            var taoHua = m_pCore.TableMgr.TaoHuaTable.GetTaoHua(1);

            if (taoHua == null)
            {
                return;
            }

            m_nMapID = taoHua.m_oMapID;
            m_nDropAfterLevel = taoHua.m_oDropAfterLevel;
            m_nBaoBoxCount = 0;
            // Counts the stages that have a small box; for example, entries {0,3,0,0,5} give 2.
            for (int i = 0; i < taoHua.m_oDropAfterLevel.Count; ++i)
            {
                if (taoHua.m_oDropAfterLevel[i] != 0)
                {
                    ++m_nBaoBoxCount;
                }
            }
            m_nOpenHighCost = taoHua.m_nOpenHighLevelCost;

            m_nBigBoxAfterLevel = taoHua.m_oBigDropAfterLevel;
            m_nBigBoxCount = 0;
            for (int i = 0; i < taoHua.m_oBigDropAfterLevel.Count; ++i)
            {
                if (taoHua.m_oBigDropAfterLevel[i] != 0)
                {
                    ++m_nBigBoxCount;
                }
            }

            // Binding is the last step, so the timer only refers to a processor whose config has
            // been read.
            m_pChangeHpTimer.Bind(this);
        }

        public TaoHuaEnemyInfo EnemyInfo
        {
            // Enemy at the index last chosen by StartTaoHua (0 until then); gives null when that
            // index is outside the enemy list.
            get { return GetEnemyByIndex(m_nCurPlayedIndex); }
        }

        public CCore Core
        {
            get { return m_pCore; }
        }
        public int CurPlayedIndex
        {
            get { return m_nCurPlayedIndex; }
        }

        public void StartChangeHp()
        {
            // Schedules the timer bound in the constructor; calling this again reuses the same
            // timer object.
            m_pCore.TimerMgr.SetTimer(m_pChangeHpTimer, "TaoHuaProcessor::StartChangeHp, ChangeHpTimer timer",
                                      500, 1, 0);
        }

        public SortedDictionary<uint, float> GetHpInfo()
        {
            // Returns the snapshot's own dictionary, not a copy.
            return m_oData.m_oHpInfo;
        }

        public float GetHpInfo(uint id)
        {
            if (m_oData.m_oHpInfo.ContainsKey(id))
            {
                return m_oData.m_oHpInfo[id];
            }
            // A hero with no entry reads as 0, which is the same value GetDeadHeros treats as
            // dead.
            return 0;
        }

        public SortedDictionary<uint, float> GetSpInfo()
        {
            return m_oData.m_oSpInfo;
        }

        public float GetSpInfo(uint id)
        {
            if (m_oData.m_oSpInfo.ContainsKey(id))
            {
                return m_oData.m_oSpInfo[id];
            }
            return 0;
        }

        public int GetBigBaoBoxLevel()
        {
            // Returns the index of the first stage with a big box; for example, {0,0,7} gives 2.
            // If no stage has one, it returns length - 1, which is -1 for an empty list.
            var length = m_nBigBoxAfterLevel.Count;
            for (int i = 0; i < length; ++i)
            {
                if (m_nBigBoxAfterLevel[i] != 0)
                {
                    return i;
                }
            }
            return length - 1;
        }

        private void InitBigBaoBoxCfgs()
        {
            // The account level is read once. Because the cache is rebuilt only while empty, it
            // keeps the rewards for the level at the first successful build.
            var level = (ushort)m_pCore.Account.GetLevel();
            var length = m_nBigBoxAfterLevel.Count;
            for (int i = 0; i < length; ++i)
            { 
                if (m_nBigBoxAfterLevel[i] != 0)
                {
                    // For each big-box stage, every drop row whose drop level matches and whose
                    // min–max range covers the account level contributes all of its drop bags.
                    // Gold, yuanbao, stamina and guild contribution are summed, and item lists are
                    // appended under that stage's index.
                    var dict = Core.TableMgr.TaoHuaDropTable.GetAllTaoHuaDrop();
                    foreach (var i1 in dict)
                    {
                        TaoHuaDrop drop = i1.Value;
                        if (drop.m_nDropLevel == m_nBigBoxAfterLevel[i]
                            && drop.m_wMinLevel <= level
                            && drop.m_wMaxLevel >= level)
                        {
                            var vec = drop.m_oDropBagID;
                            foreach (var dropId in vec)
                            {
                                var conf = Core.TableMgr.DropTable.GetDropConf(dropId);

                                if (m_bigBaoBoxCfgs.ContainsKey(i))
                                {
                                    var temp = m_bigBaoBoxCfgs[i];
                                    temp.m_nGold += conf.m_nGold;
                                    temp.m_wYuanBao += conf.m_wYuanBao;
                                    temp.m_dwTili += conf.m_dwTili;
                                    temp.m_dwGuildContribution += conf.m_dwGuildContribution;
                                    for (int j = 0; j < conf.m_oVecDropsItem.Count; ++j)
                                    {
                                        temp.m_oVecDropsItem.Add(conf.m_oVecDropsItem[j]);
                                    }
                                }
                                else
                                {
                                    var temp2 = new DropConf();
                                    temp2.m_nGold += conf.m_nGold;
                                    temp2.m_wYuanBao += conf.m_wYuanBao;
                                    temp2.m_dwTili += conf.m_dwTili;
                                    temp2.m_dwGuildContribution += conf.m_dwGuildContribution;
                                    for (int j = 0; j < conf.m_oVecDropsItem.Count; ++j)
                                    {
                                        temp2.m_oVecDropsItem.Add(conf.m_oVecDropsItem[j]);
                                    }
                                    m_bigBaoBoxCfgs.Add(i, temp2);
                                }
                            }
                        }
                    }
                }
            }
        }

        public Dictionary<int, DropConf> GetBigBaoBoxCfgs()
        {
            // The cache is built on first use; if no row matched, it stays empty and the next call
            // scans the tables again.
            if (m_bigBaoBoxCfgs.Count == 0)
            {
                InitBigBaoBoxCfgs();
            }
            return m_bigBaoBoxCfgs;
        }

        public List<uint> GetDeadHeros()
        {
            List<uint> list = new List<uint>();
            foreach (var info in m_oData.m_oHpInfo)
            {
                // Heroes whose stored HP ratio is zero or below are counted as dead; heroes with
                // no entry are not listed.
                if (info.Value <= 0)
                {
                    list.Add(info.Key);
                }
            }
            return list;
        }

        public uint GetMaxCanRefreshTimes()
        {
            // A VIP level at or above the global threshold allows 2 refreshes; otherwise 1.
            if (m_pCore.Account.GetVipLevel() >=
                m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwTaoHuaRefreshVip)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        public uint GetRefreshTimes()
        {
            return m_oData.m_dwRefreshTimes;
        }

        public uint GetPlayedCount()
        {
            return m_oData.m_dwPlayedCount;
        }

        public TaoHuaEnemyInfo GetEnemyByIndex(int index)
        {
            if (index < 0 || index >= m_oData.m_oEnemys.Count)
            {
                return null;
            }
            return m_oData.m_oEnemys[index];
        }

        public List<TaoHuaEnemyInfo> GetCurFiveEnemy()
        {
            // Returns null unless all ten enemies are present. Fewer than five stages played gives
            // enemies 0–4, otherwise 5–9; for example, 3 played gives 0–4 and 7 played gives 5–9.
            if (m_oData.m_oEnemys.Count < m_nMaxTaoHuaEnemy)
            {
                return null;
            }

            List<TaoHuaEnemyInfo> list = new List<TaoHuaEnemyInfo>();
            if (GetPlayedCount() < 5)
            {
                for (int i = 0; i < 5; ++i)
                {
                    list.Add(m_oData.m_oEnemys[i]);
                }
            }
            else
            {
                for (int i = 5; i < m_nMaxTaoHuaEnemy; ++i)
                {
                    list.Add(m_oData.m_oEnemys[i]);
                }
            }
            return list;
        }

        public bool IsAllOver()
        {
            // A run is over only when all ten stages are played and every small and big box has
            // been recorded as claimed.
            return m_oData.m_dwPlayedCount == m_nMaxTaoHuaEnemy &&
                   m_oData.m_oBoxInfo.Count == m_nBaoBoxCount &&
                   m_oData.m_oBigBoxInfo.Count == m_nBigBoxCount;
        }

        public bool CheckEnter()
        {
            // An unfinished run can always be entered. A finished one can be entered only after at
            // least one refresh and while refreshes remain; for example, with a maximum of 2, one
            // refresh allows entry while zero or two do not.
            if (!IsAllOver())
            {
                return true;
            }
            if (GetRefreshTimes() >= GetMaxCanRefreshTimes())
            {
                return false;
            }
            if (GetRefreshTimes() == 0)
            {
                return false;
            }
            return true;
        }

        public bool EnterTaoHua()
        {
            PtcC2GReq_EnterTaoHua req = new PtcC2GReq_EnterTaoHua();
            if (!m_pCore.SendProtocol(req))
            {
                return false;
            }
            return true;
        }

        public bool IsOpenHigh()
        {
            return m_oData.m_btOpenHigh != 0;
        }

        public bool OpenHigh()
        {
            // Fails if high mode is already open or the gold balance is below the configured cost;
            // otherwise it only sends the request.
            if (m_oData.m_btOpenHigh != 0)
            {
                return false;
            }
            if (m_pCore.Account.GetGold() < (ulong) m_nOpenHighCost)
            {
                return false;
            }

            PtcC2GReq_OpenHighTaoHua req = new PtcC2GReq_OpenHighTaoHua();
            if (!m_pCore.SendProtocol(req))
            {
                return false;
            }
            return true;
        }

        public bool IsLevelOpen(int level)
        {
            // Only the stage whose number equals the played count is open, meaning the next
            // unplayed stage. The range check comes before m_nMapID is indexed.
            if (m_oData.m_dwPlayedCount != level)
            {
                return false;
            }

            if (level < 0 || level >= m_nMaxTaoHuaEnemy)
            {
                return false;
            }

            var map = m_pCore.MapTableMgr.GetMap(m_nMapID[level]);
            if (map == null || map.MapType != EMapType.EMT_TAOHUA)
            {
                return false;
            }
            return true;
        }

        public bool CanStartTaoHua(int level, List<uint> heroTeam)
        {
            if (!IsLevelOpen(level))
            {
                return false;
            }

            // A team must have 1 to 4 heroes, and each must be found on the account.
            if (heroTeam.Count > 4 || heroTeam.Count < 1)
            {
                return false;
            }

            int i = 0;
            for (i = 0; i < heroTeam.Count; ++i)
            {
                var info = m_pCore.GetAccount().GetSingleHero(heroTeam[i]);
                if (info == null)
                {
                    return false;
                }
            }
            return true;
        }

        private int m_nCurPlayedIndex;

        public bool StartTaoHua(int level, List<uint> heroTeam, int index)
        {
            if (!CanStartTaoHua(level, heroTeam))
            {
                return false;
            }

            // Stages 0–4 must target enemies 0–4, and stages 5–9 must target enemies 5–9, matching
            // the halves returned by GetCurFiveEnemy.
            if (level < 5 && index >= 5)
            {
                return false;
            }

            if (level >= 5 && index < 5)
            {
                return false;
            }

            var info = GetEnemyByIndex(index);
            if (info == null || info.m_bBeated)
            {
                return false;
            }

            // The index is recorded before EnterScene, so it stays set even if entering the scene
            // fails.
            m_nCurPlayedIndex = index;
            EnterSceneInfo enterInfo = new EnterSceneInfo();
            enterInfo.m_oVecHeroID = heroTeam;
            enterInfo.m_nTaoHuaIndex = index;
            if (!m_pCore.EnterScene(m_nMapID[level], enterInfo))
            {
                return false;
            }
            return true;
        }

        public uint GetRewardStar()
        {
            if (m_pCore.Scene == null)
            {
                return 0;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return 0;
            }
            // Only an EMT_ENCHOU map reads stars from the room controller. FinishTaoHua and
            // FailTaoHua call this after requiring EMT_TAOHUA, so on that path this check returns
            // 0.
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_ENCHOU)
            {
                return 0;
            }

            CRoomSceneController roomCtrl = m_pCore.Scene.SceneController as CRoomSceneController;
            return roomCtrl.GetRewardStar();
        }

        public bool IsThisBaoBoxCanPick(int index)
        {
            if (index < 0 || index >= m_nMaxTaoHuaEnemy)
            {
                return false;
            }

            // A small box is pickable only if its slot exists, a beaten enemy carries this box
            // index, and the box is not yet in the claimed set.
            if (m_nDropAfterLevel[index] == 0)
            {
                return false;
            }

            bool found = false;
            foreach (var info in m_oData.m_oEnemys)
            {
                if (info != null)
                {
                    if (info.m_bBeated)
                    {
                        if (info.m_nBaoBoxIndex == index)
                        {
                            found = true;
                            break;
                        }
                    }
                }
            }
            if (!found)
            {
                return false;
            }

            if (m_oData.m_oBoxInfo.ContainsKey((byte) index))
            {
                return false;
            }

            return true;
        }

        public bool CanPickAnyBaoBox()
        {
            for (int i = 0; i < m_nMaxTaoHuaEnemy; ++i)
            {
                // Checks small and big boxes at each of the ten indices and stops at the first one
                // that can be picked.
                if (IsThisBaoBoxCanPick(i) || IsThisBigBaoBoxCanPick(i))
                {
                    return true;
                }
            }
            return false;
        }

        public bool PickBaoBox(int index)
        {
            if (!IsThisBaoBoxCanPick(index))
            {
                return false;
            }

            PtcC2GReq_CheckBaoBox req = new PtcC2GReq_CheckBaoBox();
            req.m_btBaoBoxIndex = (byte) index;
            if (!m_pCore.SendProtocol(req))
            {
                return false;
            }

            return true;
        }

        public bool IsThisBigBaoBoxCanPick(int level)
        {
            if (level < 0 || level >= m_nMaxTaoHuaEnemy)
            {
                return false;
            }

            if (m_nBigBoxAfterLevel[level] == 0)
            {
                return false;
            }

            // A big box opens once its stage is cleared, meaning the played count is above the
            // level; for example, with 4 played, levels 0–3 qualify.
            if (m_oData.m_dwPlayedCount <= level)
            {
                return false;
            }

            if (m_oData.m_oBigBoxInfo.ContainsKey((byte) level))
            {
                return false;
            }

            return true;
        }

        public bool PickBigBaoBox(int level)
        {
            if (!IsThisBigBaoBoxCanPick(level))
            {
                return false;
            }

            PtcC2GReq_CheckBigBaoBox req = new PtcC2GReq_CheckBigBaoBox();
            req.m_btBaoBoxIndex = (byte) level;
            if (!m_pCore.SendProtocol(req))
            {
                return false;
            }

            return true;
        }

        public int GetBigBoxPass(int level)
        {
            if (level < 0 || level >= m_nMaxTaoHuaEnemy)
            {
                return 0;
            }

            int pass = 0;
            // Counts big boxes on stages before the given level; for example, boxes at 2 and 5
            // with level 5 give 1.
            for (int i = 0; i < level; ++i)
            {
                if (m_nBigBoxAfterLevel[i] != 0)
                {
                    ++pass;
                }
            }
            return pass;
        }

        public bool RefreshTaoHua(bool saoDang = false)
        {
            // The check is strictly greater, so a request is still sent when the refresh count
            // equals the maximum; CheckEnter blocks at equal.
            if (GetRefreshTimes() > GetMaxCanRefreshTimes())
            {
                return false;
            }

            // A run with nothing played and no HP records is refused, since there is nothing to
            // refresh.
            if (m_oData.m_dwPlayedCount == 0 && m_oData.m_oHpInfo.Count == 0)
            {
                return false;
            }

            PtcC2GReq_RequestRefreshTaohua req = new PtcC2GReq_RequestRefreshTaohua();
            req.m_bSaoDang = saoDang;
            if (!m_pCore.SendProtocol(req))
            {
                return false;
            }
            return true;
        }

        public bool FinishTaoHua()
        {
            if (m_pCore.Scene == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_TAOHUA)
            {
                return false;
            }

            FinishSceneArg arg = new FinishSceneArg();
            arg.m_oFinishSceneInfo.m_dwGrade = GetRewardStar();
            arg.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_TAOHUA;
            arg.m_oFinishSceneInfo.m_bIsWin = true;
            arg.m_oFinishSceneInfo.m_btAiState = (byte) m_pCore.GetCurAiState();

            // Each battle hero sends HP as current over maximum (for example, 300/1200 gives 0.25)
            // plus SP per main skill. SP is keyed by skill ID, so heroes sharing a skill write the
            // same entry.
            for (int i = 0; i < m_pCore.Account.BattleHeros.Count; ++i)
            {
                CUnit hero = m_pCore.Account.BattleHeros[i];

                IAttributes attrInterface = hero.GetComponent( EUnitComponentType.Attribute ) as IAttributes;
                arg.m_oFinishSceneInfo.m_oHpInfo[hero.RoleItem.ID] = (attrInterface[EAttribute.ATTR_HP]*1.0f)/
                                                          attrInterface[EAttribute.ATTR_MAX_HP];


                List<uint> skillVec = hero.GetMainSkill();

                ILearnedSkill learnSkillInterface = hero.GetComponent( EUnitComponentType.LearnedSkill ) as ILearnedSkill;
                for (int j = 0; j < skillVec.Count; ++j)
                {
                    arg.m_oFinishSceneInfo.m_oSpInfo[skillVec[j]] = learnSkillInterface.CurrentSP((ushort) skillVec[j]);
                }
            }
            // Enemy HP and SP are added only when the scene controller is an arena controller;
            // otherwise the enemy maps are left empty.
            CArenaSceneController roomCtrl = m_pCore.Scene.SceneController as CArenaSceneController;
            if(roomCtrl!=null){
	            for(int i=0; i<roomCtrl.BattleHeros.Count; ++i)
	            {
	                CUnit hero = roomCtrl.BattleHeros[i];

	                IAttributes attrInterface = hero.GetComponent( EUnitComponentType.Attribute ) as IAttributes;
	                arg.m_oFinishSceneInfo.m_oEnemyHpInfo[hero.RoleItem.ID] = (attrInterface[EAttribute.ATTR_HP]*1.0f) / attrInterface[EAttribute.ATTR_MAX_HP];


	                List<uint> skillVec = hero.GetMainSkill();

	                ILearnedSkill learnSkillInterface = hero.GetComponent( EUnitComponentType.LearnedSkill ) as ILearnedSkill;
	                for (int j = 0; j < skillVec.Count; ++j)
	                {
	                    arg.m_oFinishSceneInfo.m_oEnemySpInfo[skillVec[j]] = learnSkillInterface.CurrentSP((ushort) skillVec[j]);
	                }
	            }
	        }
            if (!m_pCore.CallRpc(134u, arg))
            {
                return false;
            }
            return true;
        }

        public bool FailTaoHua()
        {
            if (m_pCore.Scene == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_TAOHUA)
            {
                return false;
            }

            FinishSceneArg arg = new FinishSceneArg();
            arg.m_oFinishSceneInfo.m_dwGrade = GetRewardStar();
            arg.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_TAOHUA;
            arg.m_oFinishSceneInfo.m_bIsWin = false;

            for (int i = 0; i < m_pCore.Account.BattleHeros.Count; ++i)
            {
                CUnit hero = m_pCore.Account.BattleHeros[i];
                // On a loss every player hero is reported at HP 0, and no player SP or AI state is
                // sent; enemy data is gathered the same way as in FinishTaoHua.
                arg.m_oFinishSceneInfo.m_oHpInfo[hero.RoleItem.ID] = 0;
            }
            CArenaSceneController roomCtrl = m_pCore.Scene.SceneController as CArenaSceneController;
            if (roomCtrl != null)
            {
                for (int i = 0; i < roomCtrl.BattleHeros.Count; ++i)
                {
                    CUnit hero = roomCtrl.BattleHeros[i];
                    IAttributes attrInterface = hero.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    arg.m_oFinishSceneInfo.m_oEnemyHpInfo[hero.RoleItem.ID] = (attrInterface[EAttribute.ATTR_HP]*1.0f) / attrInterface[EAttribute.ATTR_MAX_HP];


                    List<uint> skillVec = hero.GetMainSkill();

                    ILearnedSkill learnSkillInterface = hero.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
                    for (int j = 0; j < skillVec.Count; ++j)
                    {
                        arg.m_oFinishSceneInfo.m_oEnemySpInfo[skillVec[j]] = learnSkillInterface.CurrentSP((ushort)skillVec[j]);
                    }
                }
            }
            if (!m_pCore.CallRpc(134u, arg))
            {
                return false;
            }

            return true;
        }

        public void debug()
        {
            CLogProcessor.Instance().LOG_INF("fresh {0} / {1}", m_oData.m_dwRefreshTimes, GetMaxCanRefreshTimes());
            CLogProcessor.Instance().LOG_INF("FightBase {0}", m_oData.m_dwFightBase);
            CLogProcessor.Instance().LOG_INF("playcount {0} baosize {1}", m_oData.m_dwPlayedCount, m_oData.m_oBoxInfo.Count);
            int j;
            // Logs one line per enemy, listing the template IDs of its team separated by spaces.
            for (int i = 0; i < m_oData.m_oEnemys.Count; ++i)
            {
                String str = String.Empty;
                for (j = 0; j < m_oData.m_oEnemys[i].m_oTeam.Count; ++j)
                {
                    str += m_oData.m_oEnemys[i].m_oTeam[j].m_dwTemplateID + " ";
                }
                CLogProcessor.Instance().LOG_INF("enemy {0} id {1} name {2} beated {3} baobox {4}", str, m_oData.m_oEnemys[i].m_dwHead, m_oData.m_oEnemys[i].m_strName, m_oData.m_oEnemys[i].m_bBeated, m_oData.m_oEnemys[i].m_nBaoBoxIndex);
            }
        }

        public void UpdateTaoHuaData(TaoHuaData oData)
        {
            // 更新账号类数据
            m_pCore.Account.AccountInfo.m_oAccountMainData.m_oTaoHuaData = (TaoHuaData) oData.Clone();

            // 更新当前模块数据
            m_oData = oData;

            // 更新总数据
            m_pCore.NoticeProcessor.UpdateTaoHuaNotice();

            // 调试用
            debug();
        }
    }
}

/*
 * Tracks the client's YaBiao state from the latest YaBiaoData snapshot and builds BiaoChe config
 * indexes from the tables at construction. It derives remaining times, progress rates, rob counts
 * and reward amounts from the rough server time. Actions such as starting a YaBiao run, collecting
 * a BiaoChe, picking a HuBiao event, starting JieBiao or revenge are checked against the snapshot
 * and then sent as protocols; UpdateYaBiaoData replaces the snapshot. A timer bound in the
 * constructor and registered by Init asks the server for fresh data once an hour of rob recovery
 * has passed, and UnInit removes it.
 */
using System;
using System.Collections.Generic;
using GameCore;

using CRI = OBBENOR.CLogProcessor;

namespace GameCore
{
    /// <summary>
    /// Passes every tick on to the bound processor's RequestIfRobNotZero. Bind must run before the
    /// timer first fires, because OnTimer calls through the stored field directly.
    /// </summary>
    class CYaBiaoRobTimesUpdateTimer : OBBENOR.CTimer
    {
        YaBiaoProcessor m_pYaBiaoProcessor;
        public CYaBiaoRobTimesUpdateTimer()
        {
            m_pYaBiaoProcessor = null;
        }

        public void Bind(YaBiaoProcessor pYaBiaoProcessor)
        {
            m_pYaBiaoProcessor = pYaBiaoProcessor;
        }

        public override void OnTimer()
        {
            m_pYaBiaoProcessor.RequestIfRobNotZero();
        }
    }

	/// <summary>
	/// Holds flat display data for one opponent. ConvertToAnother, GetRevengeAnother and
	/// GetNPCRobberAnother fill it from three different sources, and etype records which one was
	/// used. startTime and carLevel are 0 for the revenge and NPC variants, and heroList may be the
	/// same list object that the source holds.
	/// </summary>
	public class Another {
		public AnotherType etype;
		public string name;
		public ulong ownerID;
		public uint iconID;	
		public ushort level;
		public int fightScore;
		public byte carLevel;
		public System.Collections.Generic.List<HeroInfo> heroList;
		public int heroCount;
		public bool isGoldReward;
		public int numReward; // gold or item
		public uint startTime;
	}

    public class YaBiaoProcessor
    {
        CCore m_pCore;
        CAccount m_pAccount;
        /// <summary>
        /// This initial instance is replaced by the constructor argument, and later by
        /// UpdateYaBiaoData.
        /// </summary>
        YaBiaoData m_pData = new YaBiaoData();
        /// <summary>
        /// Indexed by VIP level: GetRemainJiebiaoCount passes GetVipLevel to GetMaxRobTimes, which
        /// reads this list.
        /// </summary>
        List<int> m_nMaxRobTimes = new List<int>();

        /// <summary>
        /// Indexed by the JieBiao refresh count. GetNewJieBiaoCost clamps the index to the ends of
        /// the list.
        /// </summary>
        List<int> m_nNewJieBiaoCost = new List<int>();

        CYaBiaoRobTimesUpdateTimer m_pUpdateRobTimesTimer = new CYaBiaoRobTimesUpdateTimer();

        /// <summary>
        /// Three dictionaries, one per BiaoChe level 1..3 at index level-1. Each is keyed by the
        /// hero level in the config row, which GetBiaoCheCfg compares with a team's averaged level.
        /// </summary>
        Dictionary<UInt32, BiaoCheCfg>[] m_oBiaoCheCfgMgr;

        public YaBiaoProcessor(CCore pCore, YaBiaoData oData)
        {
            m_pCore = pCore;
            m_pAccount = pCore.Account;

            m_pData = oData;

            // Only config row 1 is read. Both per-VIP and per-refresh lists come from it.
            YaBiaoCfg oYaBiaoCfg = m_pCore.TableMgr.YaBiaoTable.GetYaBiaoCfg(1);

            m_nMaxRobTimes.Clear();
            for (int i = 0; i < oYaBiaoCfg.m_oVipMaxRobTimes.Count; ++i)
            {
                m_nMaxRobTimes.Add((int)oYaBiaoCfg.m_oVipMaxRobTimes[i]);
            }

            m_nNewJieBiaoCost.Clear();
            for (int i = 0; i < oYaBiaoCfg.m_oNewJieBiaoCost.Count; ++i)
            {
                m_nNewJieBiaoCost.Add(oYaBiaoCfg.m_oNewJieBiaoCost[i]);
            }

            m_pUpdateRobTimesTimer.Bind(this);

            m_oBiaoCheCfgMgr = new Dictionary<UInt32, BiaoCheCfg>[3];
            for (int i = 0; i < 3; ++i)
            {
                m_oBiaoCheCfgMgr[i] = new Dictionary<UInt32, BiaoCheCfg>();
            }
            // Rows whose BiaoChe level is outside 1..3 are logged and skipped. If two rows share
            // the same level and hero level, the later one overwrites the earlier.
            foreach (var one in m_pCore.TableMgr.BiaoCheTable.GetAllBiaoCheCfg())
            {
                if (one.Value.m_dwBiaoCheLevel < 1 || one.Value.m_dwBiaoCheLevel > 3)
                {
                    CRI.Instance().LOG_CRI("wrong biaoche level in biaoche.txt id = {0}", one.Key);
                    continue;
                }
                m_oBiaoCheCfgMgr[one.Value.m_dwBiaoCheLevel - 1][one.Value.m_dwHeroLevel] = one.Value;
            }
        }

        public void Init()
        {
            // Uses the same argument order as GeneralTimer.Install: 1000 is the interval,
            // 0x0FFFFFFF the count and 0 the offset.
            m_pCore.TimerMgr.SetTimer(m_pUpdateRobTimesTimer, "YaBiaoProcessor, m_pUpdateRobTimesTimer",
                1000, 0x0FFFFFFF, 0);
        }

        public void UnInit()
        {
            m_pCore.TimerMgr.KillTimer(m_pUpdateRobTimesTimer);
        }

        /// <summary>
        /// Asks for a refresh only while a used rob is waiting to recover and at least 3600 seconds
        /// have passed since m_dwStartAddSecond. For example, start 1000 and now 4600 send the
        /// request, while now 4599 does not.
        /// </summary>
        public void RequestIfRobNotZero()
        {
            if (m_pData.m_btRobTimes > 0 && 
                m_pCore.GetRoughCurrentServerTime() - m_pData.m_dwStartAddSecond >= 3600)
            {
                RequestRefreshYaBiaoData();
            }
        }

        public void RequestRefreshYaBiaoData()
        {
            PtcC2GReq_ReFreshYaBiaoData oPtc = new PtcC2GReq_ReFreshYaBiaoData();
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// Builds the lookup key from the sum of the HuBiao team's hero levels divided by 4, not by
        /// the team size. The key is then clamped to 1..100 and looked up in the dictionary for the
        /// BiaoChe level. Levels 30, 30 and 30 give 90/4 = 22; an empty team gives 0, which becomes
        /// 1. Returns null for a null cart, a level outside 1..3 or a missing key.
        /// </summary>
        public BiaoCheCfg GetBiaoCheCfg(BiaoChe bc)
        {
            if (bc == null)
            {
                return null;
            }

            if (bc.m_btBiaoCheLevel <= 0 || bc.m_btBiaoCheLevel > 3)
            {
                return null;
            }
            uint u = 0;
            foreach (var one in bc.m_oHuBiaoTeamInfo)
            {
                u += one.m_wLevel;
            }
            u = u / 4;

            if (u <= 0)
            {
                u = 1;
            }

            if (u > 100)
            {
                u = 100;
            }

            if(!m_oBiaoCheCfgMgr[bc.m_btBiaoCheLevel - 1].ContainsKey(u))
            {
                return null;
            }

            return m_oBiaoCheCfgMgr[bc.m_btBiaoCheLevel - 1][u];
        }

        /// <summary>
        /// Same key rule as the BiaoChe overload, but with the level and hero list passed in.
        /// GetRemainTime uses this overload for a cart that is not in the snapshot.
        /// </summary>
        public BiaoCheCfg GetBiaoCheCfg(UInt32 nLevel, List<HeroInfo> hios)
        {
            if (nLevel <= 0 || nLevel > 3)
            {
                return null;
            }
            uint u = 0;
            foreach (var one in hios)
            {
                u += one.m_wLevel;
            }
            u = u / 4;

            if (u <= 0)
            {
                u = 1;
            }

            if (u > 100)
            {
                u = 100;
            }

            if (!m_oBiaoCheCfgMgr[nLevel - 1].ContainsKey(u))
            {
                return null;
            }

            return m_oBiaoCheCfgMgr[nLevel - 1][u];
        }

        public List<HeroInfo> NewHeroInfoList()
        {
            return new List<HeroInfo>();
        }

        public void debug()
        {
        }

        /// <summary>
        /// Returns 0 for an empty slot, which is the same value as "arrived". Callers such as
        /// HasNewArrivedBiaoChe and CheckBiaoChe therefore test GetBiaoChe first.
        /// </summary>
        public uint GetYaBiaoRemainTime(byte bSlot)
        {
            BiaoChe oData = GetBiaoChe(bSlot);
            if (oData == null)
            {
                return 0;
            }
            return GetRemainTime(oData.m_btBiaoCheLevel, oData.m_dwStartTime, oData.m_oHuBiaoTeamInfo);
        }

        // 0 already arrived
        public uint GetRemainTime(byte biaoCheLevelm, uint startTime, List<HeroInfo> hios)
        {
            uint nowTime = m_pCore.GetRoughCurrentServerTime();
            // A missing config also yields 0, so such a cart counts as arrived.
            BiaoCheCfg ycTable = GetBiaoCheCfg((uint)biaoCheLevelm, hios);

            if (ycTable == null)
            {
                return 0;
            }

            // Start 1000 with m_dwYaBiaoTime 3600 gives arrival at 4600. At now 2000 the result is
            // 2600.
            uint arriveTime = ycTable.m_dwYaBiaoTime + startTime;
            if (nowTime >= arriveTime)
            {
                return 0;
            }
            else
            {
                return arriveTime - nowTime;
            }
        }

        /// <summary>
        /// Collects hero ids from m_oYaBiaoTeam of each occupied slot 0..3, in slot order. No
        /// de-duplication is done.
        /// </summary>
        public List<uint> GetNotAvailableHeors()
        {
            List<uint> ret = new List<uint>();
            for (int slot = 0; slot < 4; ++slot)
            {
                BiaoChe bc = GetBiaoChe((byte)slot);
                if (bc == null)
                {
                    continue;
                }
                ret.AddRange(bc.m_oYaBiaoTeam.m_oHeros);
            }
            return ret;
        }

        /// <summary>
        /// Computes elapsed seconds over m_dwYaBiaoTime, clamped to 1. It returns 0 before the
        /// start, for an empty slot or when no config exists. 1800 seconds into a 3600-second run
        /// gives 0.5.
        /// </summary>
        public float GetYabiaoFinishRate(byte slot)
        {
            BiaoChe bc = GetBiaoChe(slot);
            if (bc == null)
            {
                return 0;
            }

            uint nowTime = m_pCore.GetRoughCurrentServerTime();

            BiaoCheCfg bcc = GetBiaoCheCfg(bc);
            if (bcc == null)
            {
                return 0;
            }

            if (nowTime < bc.m_dwStartTime)
            {
                return 0;
            }

            float ret = (float)(nowTime - bc.m_dwStartTime) / (float)bcc.m_dwYaBiaoTime;

            return ret > 1 ? 1 : ret;
        }

        /// <summary>
        /// Places the robber's JieBiao time on the same scale as GetYabiaoFinishRate, relative to
        /// the cart's start, without clamping.
        /// </summary>
        public float GetRevengeDiaplayRate(int slot, int id)
        {
			RobberBriefInfo rbi = GetRevengeInfo(slot, id);
            if (rbi == null)
            {
                return 0;
            }

            BiaoChe bc = GetBiaoChe((byte)slot);
            if (bc == null)
            {
                return 0;
            }

            BiaoCheCfg bcc = GetBiaoCheCfg(bc);
            if (bcc == null)
            {
                return 0;
            }

			return (float)(rbi.m_dwJieBiaoTime - bc.m_dwStartTime) / (float)bcc.m_dwYaBiaoTime;
        }

        /// <summary>
        /// Places the event's occur time on the run scale. The event is found by m_nEventIndex, not
        /// by list position.
        /// </summary>
        public float GetEventDiaplayRate(byte slot, int idx)
        {
            BiaoChe bc = GetBiaoChe(slot);
            if (bc == null)
            {
                return 0;
            }

            BiaoCheCfg bcc = GetBiaoCheCfg(bc);
            if (bcc == null)
            {
                return 0;
            }

            HuBiaoEvent hpc = GetHuBiaoEvent(slot, idx);
            if (hpc == null)
            {
                return 0;
            }

            return (float)(hpc.m_dwOccurTime - bc.m_dwStartTime) / (float)bcc.m_dwYaBiaoTime;
        }

        /// <summary>
        /// The account summary receives the result of Clone, while m_pData keeps the passed
        /// instance. Local changes to m_pData, such as those made by GetJieBiaoRecoverRemainTime,
        /// therefore reach only m_pData.
        /// </summary>
        public void UpdateYaBiaoData(YaBiaoData oData)
        {
            m_pCore.Account.AccountInfo.m_oAccountSummary.m_oYaBiaoData = (YaBiaoData)oData.Clone();
            m_pData = oData;
            debug();
        }

        /// <summary>
        /// Sends the collect request only for an occupied slot whose remaining time is 0. It
        /// returns false when the send fails.
        /// </summary>
        public bool CheckBiaoChe(byte bSlot)
        {
            BiaoChe oData = GetBiaoChe(bSlot);
            if (oData == null)
            {
                return false;
            }

            if (GetYaBiaoRemainTime(bSlot) != 0)
            {
                return false;
            }

            PtcC2GReq_CheckBiaoChe oPtc = new PtcC2GReq_CheckBiaoChe();
            oPtc.m_btSlot = bSlot;

            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The slot must be empty and unlocked. The unlock rules repeat IsSlotUnlocked: slot 0
        /// always, slot 1 at account level 20, slot 2 at VIP 4, slot 3 at VIP 6. Both methods must
        /// change together.
        /// </summary>
        public bool CanYaBiao(byte slot)
        {
            if (slot < 0 || slot > 3)
            {
                return false;
            }

            if (GetBiaoChe(slot) != null)
            {
                return false;
            }

            if (slot == 0)
            {
                return true;
            }
            else if (slot == 1 && m_pAccount.GetLevel() >= 20)
            {
                return true;
            }
            else if (slot == 2 && m_pAccount.GetVipLevel() >= 4)
            {
                return true;
            }
            else if (slot == 3 && m_pAccount.GetVipLevel() >= 6)
            {
                return true;
            }
            return false;
        }

        public bool IsSlotUnlocked(byte slot)
        {
            if (slot < 0 || slot > 3)
            {
                return false;
            }

            if (slot == 0)
            {
                return true;
            }
            else if (slot == 1 && m_pAccount.GetLevel() >= 20)
            {
                return true;
            }
            else if (slot == 2 && m_pAccount.GetVipLevel() >= 4)
            {
                return true;
            }
            else if (slot == 3 && m_pAccount.GetVipLevel() >= 6)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Slots are keys 0..3 of m_oBiaoChe; a missing key means the slot is empty.
        /// </summary>
        public BiaoChe GetBiaoChe(byte slot)
        {
            if (slot < 0 || slot > 3)
            {
                return null;
            }
            if (!m_pData.m_oBiaoChe.ContainsKey(slot))
            {
                return null;
            }
            return m_pData.m_oBiaoChe[slot];
        }

        /// <summary>
        /// Searches the event list for a matching m_nEventIndex and returns the first match.
        /// </summary>
        public HuBiaoEvent GetHuBiaoEvent(byte slot, int idx)
        {
            BiaoChe bc = GetBiaoChe(slot);
            if (bc == null)
            {
                return null;
            }

            for (int i = 0; i < bc.m_oHuBiaoEvents.Count; ++i)
            {
                if (bc.m_oHuBiaoEvents[i].m_nEventIndex == idx)
                {
                    return bc.m_oHuBiaoEvents[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a space-separated log line that starts with the current rough server time,
        /// followed by the event's fields.
        /// </summary>
        public string MakeHuBiaoString(HuBiaoEvent hbv)
        {
            string szLog = m_pCore.GetRoughCurrentServerTime().ToString() + " ";
            szLog += "id " + hbv.m_qwID.ToString() + " ";
            szLog += "eidx " + hbv.m_nEventIndex.ToString() + " ";
            szLog += "type " + hbv.m_eEventType.ToString() + " ";
            szLog += "eventid " + hbv.m_nEventID.ToString() + " ";
            szLog += "type " + hbv.m_dwOccurTime.ToString();
            return szLog;
        }

        /// <summary>
        /// Requires an existing event whose occur time has passed and that is not yet checked. When
        /// the event is found, bc is non-null, because GetHuBiaoEvent returns null for an empty
        /// slot.
        /// </summary>
        public bool CheckHuBiaoEvent(byte slot, int idx)
        {
            BiaoChe bc = GetBiaoChe(slot);
            HuBiaoEvent hbv = GetHuBiaoEvent(slot, idx);
            if (hbv == null)
            {
                return false;
            }

            if (hbv.m_dwOccurTime > m_pCore.GetRoughCurrentServerTime())
            {
                return false;
            }

            if (hbv.m_bHasChecked)
            {
                return false;
            }

            PtcC2GReq_PickHuBiaoEvent oPtc = new PtcC2GReq_PickHuBiaoEvent();
            oPtc.m_nEventIndex = idx;
            oPtc.m_qwBiaoCheID = bc.m_qwID;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts 1 to 4 heroes. Every id must resolve to one of the account's heroes and must not
        /// already be in any slot's m_oYaBiaoTeam.
        /// </summary>
        public bool CheckYaBiaoTeam(HeroTeamInfo hti)
        {
            if (hti.m_oHeros.Count < 1 || hti.m_oHeros.Count > 4)
            {
                return false;
            }

            for (int i = 0; i < hti.m_oHeros.Count; ++i)
            {
                HeroInfo hi = m_pCore.GetAccount().GetSingleHero(hti.m_oHeros[i]);
                if (hi == null)
                {
                    return false;
                }

                for (byte j = 0; j < 4; ++j)
                {
                    BiaoChe bc = GetBiaoChe(j);
                    if (bc == null)
                    {
                        continue;
                    }

                    for (int k = 0; k < bc.m_oYaBiaoTeam.m_oHeros.Count; ++k)
                    {
                        if (bc.m_oYaBiaoTeam.m_oHeros[k] == hti.m_oHeros[i])
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Wraps the raw id list in a new HeroTeamInfo and applies the same checks as the team
        /// overload.
        /// </summary>
        public bool StartYaBiao(byte slot, int biaoCheLevel, bool selectGold, List<uint> oHeros)
        {
            HeroTeamInfo oHeroTeamInfo = new HeroTeamInfo();
            oHeroTeamInfo.m_oHeros = oHeros;
            return StartYaBiao(slot, biaoCheLevel, selectGold, oHeroTeamInfo);
        }

        public bool StartYaBiao(byte slot, int biaoCheLevel, bool selectGold, HeroTeamInfo hti)
        {
            if (!CanYaBiao(slot))
            {
                return false;
            }

            if (!CheckYaBiaoTeam(hti))
            {
                return false;
            }

            PtcC2GReq_StartYaBiao oPtc = new PtcC2GReq_StartYaBiao();
            oPtc.m_btSlot = slot;
            oPtc.m_btBiaoCheLevel = (byte)biaoCheLevel;
            oPtc.m_btSelectGold = (byte)(selectGold ? 1 : 0);
            // The protocol carries a Clone of the team rather than the caller's object.
            oPtc.m_oYaBiaoTeam = (HeroTeamInfo)hti.Clone();
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The JieBiao target counts only while its id is non-zero and fewer than 600 seconds have
        /// passed since m_dwLastJieBiaoUpdateTime.
        /// </summary>
        public BiaoChe GetJieBiaoBiaoChe()
        {
            if (m_pData.m_oJieBiaoBiaoChe.m_qwID == 0)
            {
                return null;
            }
            uint nowTime = m_pCore.GetRoughCurrentServerTime();
            if (nowTime - m_pData.m_dwLastJieBiaoUpdateTime < 600)
            {
                return m_pData.m_oJieBiaoBiaoChe;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// With costs [10, 20, 50]: refresh count 1 gives 20, 5 gives 50 (the last entry), and -1
        /// gives 10 (the first entry).
        /// </summary>
        public int GetNewJieBiaoCost()
        {
            if (m_pData.m_nJieBiaoRefreshTimes >= m_nNewJieBiaoCost.Count)
            {
                return m_nNewJieBiaoCost[m_nNewJieBiaoCost.Count - 1];
            }
            else if (m_pData.m_nJieBiaoRefreshTimes < 0)
            {
                return m_nNewJieBiaoCost[0];
            }
            else
            {
                return m_nNewJieBiaoCost[m_pData.m_nJieBiaoRefreshTimes];
            }
        }

        /// <summary>
        /// Checks the account's gold against the cost of the next refresh before sending. The
        /// server's answer is not awaited here.
        /// </summary>
        public bool RequestNewJieBiao()
        {
            if (m_pAccount.GetGold() < (ulong)GetNewJieBiaoCost())
            {
                return false;
            }
            PtcC2GReq_NewJieBiaoTarget oPtc = new PtcC2GReq_NewJieBiaoTarget();
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every id must resolve to an owned hero. One unknown id aborts the call before anything
        /// is sent.
        /// </summary>
        public bool SetRobTeams(List<uint> hti)
        {
            PtcC2GReq_SetRobTeam oPtc = new PtcC2GReq_SetRobTeam();
            oPtc.m_oRobTeam.m_oHeros.Clear();
            for (int i = 0; i < hti.Count; ++i)
            {
                HeroInfo hi = m_pCore.GetAccount().GetSingleHero(hti[i]);
                if (hi == null)
                {
                    return false;
                }
                oPtc.m_oRobTeam.m_oHeros.Add(hti[i]);
            }

            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Out-of-range levels give 0 rather than throwing.
        /// </summary>
        public byte GetMaxRobTimes(byte bLevel)
        {
            if (bLevel < 0 || bLevel >= m_nMaxRobTimes.Count)
            {
                return 0;
            }
            return (byte)m_nMaxRobTimes[bLevel];
        }

        public bool StartJieBiao()
        {
            PtcC2GReq_StartJieBiao oPtc = new PtcC2GReq_StartJieBiao();
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        public bool PickGold()
        {
            return true;
        }

        public bool PickShop()
        {
            return true;
        }

        public bool PickJieBiao()
        {
            return true;
        }

		/// <summary>
		/// robberSlot is a position in m_oRobber. Returns null for an empty slot or an index past
		/// the end of the list.
		/// </summary>
		public RobberBriefInfo GetRevengeInfo(int bcSlot, int robberSlot)
        {
            BiaoChe bc = GetBiaoChe((byte)bcSlot);
            if (bc == null)
            {
                return null;
            }
            if (bc.m_oRobber.Count <= robberSlot)
            {
                return null;
            }
            return bc.m_oRobber[robberSlot];
        }

        /// <summary>
        /// Refuses a robber that has already been revenged or attacked. bc is non-null whenever rbi
        /// is, since GetRevengeInfo also requires the slot.
        /// </summary>
        public bool StartRevenge(int bcSlot, int robberSlot)
        {
			RobberBriefInfo rbi = GetRevengeInfo(bcSlot, robberSlot);
            BiaoChe bc = GetBiaoChe((byte)bcSlot);
            if (rbi == null)
            {
                return false;
            }

            if (rbi.m_dwHasRevenge != 0 || rbi.m_dwHasAttacked != 0)
            {
                return false;
            }

            PtcC2GReq_StartRevenge oPtc = new PtcC2GReq_StartRevenge();
            oPtc.m_qwBiaoCheID = bc.m_qwID;
            oPtc.m_qwRobber = bc.m_oRobber[robberSlot].m_qwAccountID;
            oPtc.m_nRobberIndex = robberSlot;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// First picks a fight reason by weight. rtRand is drawn from 0..totalRate-1, and the first
        /// reason whose running total reaches it wins: rates 30 and 70 with rtRand 45 pick the
        /// second. It then returns totalHeroCount entries, all 0 except up to rndCount values in
        /// m_nMinHP..m_nMaxHP. Those values are placed at random indices below rndCount.
        /// </summary>
        public List<int> GetRandRemainHP(int totalHeroCount = 4)
        {
            SortedDictionary<byte, YaBiaoFightReason> allReasons =
                m_pCore.TableMgr.YaBiaoFightReasonTable.GetAllYaBiaoFightReason();

            uint totalRate = 0;
            foreach (var rt in allReasons)
            {
                totalRate += rt.Value.m_dwRate;
            }

            // Seeding from TickCount means two calls within the same tick produce the same
            // sequence.
            Random r = new Random(System.Environment.TickCount);

            int rtRand = r.Next(0, (int)totalRate);

            uint nowRate = 0;
            YaBiaoFightReason target = null;
            foreach (var rt in allReasons)
            {
                nowRate += rt.Value.m_dwRate;
                if (nowRate >= rtRand)
                {
                    target = rt.Value;
                    break;
                }
            }

            int i;
            System.Collections.Generic.List<int> result
                = new System.Collections.Generic.List<int>();
            for (i = 0; i < totalHeroCount; ++i)
            {
                result.Add(0);
            }

            // rndCount is drawn inclusively from m_nMinHeroCount..m_nMaxHeroCount and capped at
            // totalHeroCount.
            int rndCount = r.Next(target.m_nMinHeroCount,
                target.m_nMaxHeroCount + 1);

            if (rndCount > totalHeroCount)
            {
                rndCount = totalHeroCount;
            }

            for (i = 0; i < rndCount; ++i)
            {
                int s = r.Next(0, rndCount);
                while (result[s] != 0)
                {
                    s = r.Next(0, rndCount);
                }
                result[s] = r.Next(target.m_nMinHP, target.m_nMaxHP + 1);
            }
            return result;
        }

		/// <summary>
		/// numReward comes from GetJieBiaoGoldLeast or GetJieBiaoItemLeast. Both return 0 once the
		/// JieBiao snapshot is older than 600 seconds, even when a cart is passed in.
		/// </summary>
		public Another ConvertToAnother(BiaoChe biaoche)
		{
			Another a = new Another();

			if (biaoche == null) return null;

			a.etype = AnotherType.NormalPlayer;
		    
			a.ownerID = biaoche.m_qwOwnerID;
			a.name = biaoche.m_strOwnerName;
			a.iconID = biaoche.m_dwOwnerHead;
			a.level = biaoche.m_wOwnerLevel;
			a.fightScore = biaoche.m_nTotalGrade;
			a.carLevel = biaoche.m_btBiaoCheLevel;
			a.heroList = biaoche.m_oHuBiaoTeamInfo;
			a.heroCount = biaoche.m_oHuBiaoTeamInfo.Count;
			a.isGoldReward = biaoche.m_btSelectGold > 0;
			a.numReward = biaoche.m_btSelectGold > 0
				? GetJieBiaoGoldLeast(biaoche)
					: GetJieBiaoItemLeast(biaoche);
			a.startTime = biaoche.m_dwStartTime;

			return a;
		}

		/// <summary>
		/// Expects valid cart and robber indexes, because rtn and bc are used directly. numReward
		/// is the amount that robber took, and the reward kind follows the player's own cart.
		/// </summary>
		public Another GetRevengeAnother(int carIndex, int robIndex)
		{
			RobberBriefInfo rtn = GetRevengeInfo(carIndex, robIndex);

			Another ret = new Another();

			ret.etype = AnotherType.RevengedPlayer;

			ret.name = rtn.m_strOwnerName;
			ret.iconID = rtn.m_dwOwnerHead;
			ret.level = rtn.m_wOwnerLevel;
			ret.fightScore = rtn.m_nTotalGrade;
			ret.carLevel = 0; // useless
			ret.heroList = rtn.m_oJieBiaoTeamInfo;
			ret.heroCount = rtn.m_oJieBiaoTeamInfo.Count;

			BiaoChe bc = GetBiaoChe((byte)carIndex);
			ret.isGoldReward = bc.m_btSelectGold > 0;
			ret.numReward = (int)bc.m_oRobbedCount[robIndex];
			ret.startTime = 0;

			return ret;
		}

		/// <summary>
		/// Builds an NPC opponent from the event's fight data. A role id is added as a hero only
		/// when it is non-zero, and the reward is the drop config's gold, or 0 if no drop config
		/// exists.
		/// </summary>
		public Another GetNPCRobberAnother(int carIndex, int eventIndex) {
			HuBiaoEvent hbe = GetHuBiaoEvent((byte)carIndex, eventIndex);
			YaBiaoFight yaBF = hbe.m_oEventSFight;

			Another ret = new Another();
			ret.etype = AnotherType.NPCRobber;
			ret.name = null;
			ret.iconID = 1;
			ret.level = 0;
            ret.fightScore = yaBF.m_nTotalFightingGrade;
			ret.carLevel = 0;
			ret.heroList = new List<HeroInfo> ();
			if (yaBF.m_dwRole1 != 0) {
				ret.heroList.Add(NewHeroInfoFromID(yaBF.m_dwRole1));
			}
			if (yaBF.m_dwRole2 != 0) {
				ret.heroList.Add(NewHeroInfoFromID(yaBF.m_dwRole2));
			}
			if (yaBF.m_dwRole3 != 0) {
				ret.heroList.Add(NewHeroInfoFromID(yaBF.m_dwRole3));
			}
			if (yaBF.m_dwRole4 != 0) {
				ret.heroList.Add(NewHeroInfoFromID(yaBF.m_dwRole4));
			}
			ret.heroCount = ret.heroList.Count;
			ret.isGoldReward = false;
			DropConf dc = m_pCore.TableMgr.DropTable.GetDropConf(yaBF.m_wDropBagID);
			ret.numReward = dc != null ? dc.m_nGold : 0; 
			ret.startTime = 0;

			return ret;
		}

		/// <summary>
		/// Takes star level and level from the role item for the given template id.
		/// </summary>
		public HeroInfo NewHeroInfoFromID(uint id)
		{
			RoleItem ri = m_pCore.GetRoleItem (id);
			return new HeroInfo () {
				m_dwTemplateID = id,
				m_wStarLevel = ri.StarLevel,
				m_wLevel = ri.Level
			};
		}

        /// <summary>
        /// m_btRobTimes counts used robs still waiting to recover, so the result is the VIP maximum
        /// minus that count.
        /// </summary>
        public int GetRemainJiebiaoCount()
        {
            int maxTimes = GetMaxRobTimes(m_pAccount.GetVipLevel());
            int nowTimes = m_pData.m_btRobTimes;

            return maxTimes - nowTimes;
        }

        /// <summary>
        /// True when some occupied, arrived slot has no entry in m_oHasLooked or has a false entry.
        /// EnterYaBiaoUI reports slots by the same rule.
        /// </summary>
        public bool HasNewArrivedBiaoChe()
        {
            for (byte i = 0; i < 4; ++i)
            {
                BiaoChe bc = GetBiaoChe(i);
                if (bc == null)
                {
                    continue;
                }

                if (GetYaBiaoRemainTime(i) != 0)
                {
                    continue;
                }

                if (!m_pData.m_oHasLooked.ContainsKey(i))
                {
                    return true;
                }
                if (m_pData.m_oHasLooked[i] == false)
                {
                    return true;
                }
            }

            return false;
        }

        public bool HasNewRobTimes()
        {
            return m_pData.m_btRobTimes == 0;
        }

        /// <summary>
        /// Returns false when no slot can start a run. Otherwise it compares the account's hero
        /// count with the sum of HuBiao team sizes over occupied slots.
        /// </summary>
        public bool HasNotStartedHero()
        {
            int i;
            bool yabiaoOpened = false;
            for (i = 0; i < 4; ++i)
            {
                if (CanYaBiao((byte)i))
                {
                    yabiaoOpened = true;
                }
            }

            if (!yabiaoOpened)
            {
                return false;
            }

            int yabiaoingCount = 0;
            for (i = 0; i < 4; ++i)
            {
                BiaoChe bc = GetBiaoChe((byte)i);
                if (bc == null)
                {
                    continue;
                }
                yabiaoingCount += bc.m_oHuBiaoTeamInfo.Count;
            }

            return m_pCore.GetAccount().GetAllHero().Count > yabiaoingCount;
        }

        /// <summary>
        /// Sends the arrived slots not yet looked at, even when the list is empty. m_oHasLooked is
        /// not changed here, so it changes only through a later UpdateYaBiaoData.
        /// </summary>
        public void EnterYaBiaoUI()
        {
            PtcC2GNtf_SetNotifyTag ptc = new PtcC2GNtf_SetNotifyTag();
            ptc.m_oBCSlot = new List<byte>();
            for (byte i = 0; i < 4; ++i)
            {
                BiaoChe bc = GetBiaoChe(i);
                if (bc == null)
                {
                    continue;
                }

                if (GetYaBiaoRemainTime(i) != 0)
                {
                    continue;
                }

                if (!m_pData.m_oHasLooked.ContainsKey(i)
                    || !m_pData.m_oHasLooked[i])
                {
                    ptc.m_oBCSlot.Add(i);
                }
            }
            m_pCore.SendProtocol(ptc);
            m_pCore.NoticeProcessor.UpdateBiaoCheNotice();
        }

        /// <summary>
        /// Returns 0 for item carts. Otherwise it takes the config gold and subtracts the robbed
        /// amounts at indexes present in both m_oRobber and m_oRobbedCount: 1000 minus 100 and 150
        /// gives 750.
        /// </summary>
        public int GetGoldTotal(BiaoChe bc)
        {
            if(bc.m_btSelectGold == 0)
            {
                return 0;
            }
            int total = bc.m_nTotalGrade;

            BiaoCheCfg bcc = GetBiaoCheCfg(bc);
            if (bcc == null)
            {
                return 0;
            }

            int ret = bcc.m_nGoldCount;
            for (int i = 0; i < bc.m_oRobber.Count; ++i)
			{
				if (i < bc.m_oRobbedCount.Count)
				{
					ret -= (int)bc.m_oRobbedCount[i];
				}
            }

            return ret;
        }

        // return remain time, in seconds
        // when 3600 seconds remaining, this is
        // time to recover a robbing time
        public uint GetJieBiaoRecoverRemainTime()
        {
            // Reading this value changes m_pData. Each full hour past m_dwStartAddSecond recovers
            // one rob. With start 0, now 7300 and 3 used robs, two hours recover: sec becomes 100,
            // start becomes 7200 and 1 rob is left, so the result is 3500. Exactly 3600 elapsed
            // seconds recover nothing and return 0.
            if (m_pData.m_btRobTimes == 0)
            {
                return 0;
            }

            uint nowTime = m_pCore.GetRoughCurrentServerTime();

            uint sec = nowTime - m_pData.m_dwStartAddSecond;
            // Recovers one rob for each full hour passed and decrements the local count; the start
            // time moves forward by each recovered hour.
            while (sec > 3600 && m_pData.m_btRobTimes > 0)
            {
                sec -= 3600;
                m_pData.m_dwStartAddSecond += 3600;
                m_pData.m_btRobTimes--;
            }

            if (m_pData.m_btRobTimes == 0)
            {
                return 0;
            }

            return 3600 - sec;
        }

        /// <summary>
        /// Item counterpart of GetGoldTotal: returns 0 for gold carts and subtracts the robbed
        /// amounts from m_nItemCount.
        /// </summary>
        public int GetItemCountTotal(BiaoChe bc)
        {
            if (bc.m_btSelectGold != 0)
            {
                return 0;
            }

            BiaoCheCfg bcc = GetBiaoCheCfg(bc);
            if (bcc == null)
            {
                return 0;
            }

            int ret = bcc.m_nItemCount;
            for (int i = 0; i < bc.m_oRobber.Count; ++i)
            {
                if (i < bc.m_oRobbedCount.Count)
                {
                    ret -= (int)bc.m_oRobbedCount[i];
                }
            }

            return ret;
        }

        /// <summary>
        /// A null cart defaults to the current JieBiao target. The result is the remaining gold
        /// times m_fJieBiaoBouns, truncated: 750 with 0.2 gives 150. The n &gt; last test keeps a
        /// stored time later than now from counting as stale.
        /// </summary>
        public int GetJieBiaoGoldLeast(BiaoChe bc = null)
        {
            if (bc == null)
            {
                bc = GetJieBiaoBiaoChe();
            }
            if (bc == null || bc.m_qwID == 0)
            {
                return 0;
            }

            BiaoCheCfg bcc = GetBiaoCheCfg(bc);
            if (bcc == null)
            {
                return 0;
            }

            uint n = m_pCore.GetRoughCurrentServerTime();
            if (n > m_pData.m_dwLastJieBiaoUpdateTime
            && n - m_pData.m_dwLastJieBiaoUpdateTime > 600)
            {
                return 0;
            }

            return (int)(GetGoldTotal(bc) * bcc.m_fJieBiaoBouns);
        }

        /// <summary>
        /// Item counterpart of GetJieBiaoGoldLeast, with the same 600-second staleness rule.
        /// </summary>
        public int GetJieBiaoItemLeast(BiaoChe bc = null)
        {
            if (bc == null)
            {
                bc = GetJieBiaoBiaoChe();
            }
            if (bc == null || bc.m_qwID == 0)
            {
                return 0;
            }

            BiaoCheCfg bcc = GetBiaoCheCfg(bc);
            if (bcc == null)
            {
                return 0;
            }

            uint n = m_pCore.GetRoughCurrentServerTime();
            if (n > m_pData.m_dwLastJieBiaoUpdateTime
            && n - m_pData.m_dwLastJieBiaoUpdateTime > 600)
            {
                return 0;
            }

            return (int)(GetItemCountTotal(bc) * bcc.m_fJieBiaoBouns);
        }

        /// <summary>
        /// Counts only carts with m_btSelectGold exactly 1. Each cart adds config gold times
        /// progress, truncated per cart: 1000 gold at 0.5 progress adds 500.
        /// </summary>
        public int GetNowGetMoney()
        {
            int n = 0;
            for (byte slot = 0; slot < 4; ++slot)
            {
                BiaoChe bc = GetBiaoChe(slot);
                if (bc == null)
                {
                    continue;
                }
                if (bc.m_btSelectGold == 1)
                {
                    BiaoCheCfg bcc = GetBiaoCheCfg(bc);
                    if (bcc == null)
                    {
                        continue;
                    }
                    n += (int)(bcc.m_nGoldCount * GetYabiaoFinishRate(slot));
                }
            }
            return n;
        }

        /// <summary>
        /// Counts carts with m_btSelectGold equal to 0, scaling each config item count by that
        /// slot's progress.
        /// </summary>
        public int GetNowGetExpPotion()
        {
            int n = 0;
            for (byte slot = 0; slot < 4; ++slot)
            {
                BiaoChe bc = GetBiaoChe(slot);
                if (bc == null)
                {
                    continue;
                }
                if (bc.m_btSelectGold == 0)
                {
                    BiaoCheCfg bcc = GetBiaoCheCfg(bc);
                    if (bcc == null)
                    {
                        continue;
                    }
                    n += (int)(bcc.m_nItemCount * GetYabiaoFinishRate(slot));
                }
            }
            return n;
        }

        /// <summary>
        /// Returns the config's m_btCanRobTimes, or 0 when there is no cart or no config.
        /// </summary>
        public int GetCanRobTimes(BiaoChe bc)
        {
            if (bc == null)
            {
                return 0;
            }

            BiaoCheCfg bcc = GetBiaoCheCfg(bc);
            if (bcc == null)
            {
                return 0;
            }

            return bcc.m_btCanRobTimes;
        }
    }
}

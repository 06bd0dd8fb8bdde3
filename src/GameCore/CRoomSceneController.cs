/*
 * Keeps the progress cursor of a room map, made of the current region, the current group and a
 * cached next region, which the scene AI reads and moves through the public methods. When it
 * creates an NPC, it writes the unit into the wave file's NPC record, and the clear checks and
 * ClearNpcInWave find units through those records. Closed doors are tracked by door ID, which
 * makes closing and opening repeatable. Waves from other files are queued and later created into
 * the current region. OnWinCampaign and OnFailCampaign end the fight once and freeze the reward
 * star results.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using core;
using core.buff;
using core.message;
using core.scene;
using core.unit;

namespace GameCore
{
    /// <summary>
    /// Runs a PVE room map through its scene AI ("roomscene"): the AI creates the NPCs of each
    /// region (static ones, a preloaded group, then the wave groups) from RoomMapNpcWaves, opens and
    /// closes the doors, shows chats and cut scenes and ends the fight with OnWinCampaign or
    /// OnFailCampaign. Region and group indexes are positions in the wave file's lists, from 0.
    /// </summary>
    public class CRoomSceneController : CSceneController
    {
        /// <summary>
        /// A hero below this share of its max HP (in percent) gets the map's low-HP buff.
        /// </summary>
        private const int LOW_HP_PERCENT = 30;

        /// <summary>
        /// May be null; the region lookups then find nothing. Its NPC records get the created units
        /// written into them.
        /// </summary>
        private RoomMapNpcWaves m_pNpcWaves;
        /// <summary>
        /// Fixed by the constructor and only returned by WinOnTimeout, for the caller to use when
        /// time runs out.
        /// </summary>
        private bool m_bWinOnTimeout;
        private bool m_bWin = false;
        /// <summary>
        /// Set by whichever of OnWinCampaign or OnFailCampaign runs first; the other then does
        /// nothing.
        /// </summary>
        private bool m_bFinished = false;

        /// <summary>
        /// Region 0 at start. A group index of -1 means no wave of the current region has been
        /// created yet. CreateNpcGroup, SetProgress and OnFinishRoomSceneRegion move this cursor.
        /// </summary>
        private int m_nCurRegionIndex = 0;
        private int m_nCurGroupIndex = -1;
        /// <summary>
        /// At -1, GetNextRegionIndex looks the next region up from the current region's
        /// NextRegionID.
        /// </summary>
        private int m_nNextRegionIndex = -1;
        /// <summary>
        /// True until the AI calls SetIsStartRegion with 0.
        /// </summary>
        private bool m_bIsStartRegion = true;

        /// <summary>
        /// Door ID to the dynamic block of the closed door.
        /// </summary>
        private Dictionary<uint, uint> m_oMapClosedDoor = new Dictionary<uint, uint>();

        /// <summary>
        /// Extra waves an AI effect asked for, kept until CheckWait2AddWaves creates them.
        /// </summary>
        private List<RoomMapNpcGroup> m_oVecWaitAddWave = new List<RoomMapNpcGroup>();
        /// <summary>
        /// Temp waves already created, kept so that ClearNpcInWave can also take units out of them.
        /// </summary>
        private List<RoomMapNpcGroup> m_oVecTempWave = new List<RoomMapNpcGroup>();

        /// <summary>
        /// Null until the fight ends. From then on it holds the frozen star results returned by
        /// VecRewardStarState.
        /// </summary>
        private List<RewardStarState> m_oVecRewardStarState = null;
        /// <summary>
        /// Starts invalid, so a group with no hero type posts nothing on its first check.
        /// </summary>
        private EHeroType m_ePostedPriorHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        /// <summary>
        /// Unit IDs of heroes already given the low-HP buff. Entries are removed only by _UnInit,
        /// so a hero that heals and drops again gets no second buff.
        /// </summary>
        private List<uint> m_oVecLowHpBuffGiven = new List<uint>();

        /// <summary>
        /// The progress the server confirmed (online maps); -1 while nothing is confirmed.
        /// </summary>
        public int m_nServerCompleteRegion = -1;
        /// <summary>
        /// The group half of the confirmed progress. It is public and is not written inside this
        /// class.
        /// </summary>
        public int m_nServerCompleteGroup = -1;

        public CRoomSceneController(CCore pCore, CScene pScene, RoomMapNpcWaves pNpcWaves, bool bWinOnTimeout)
            : base(pCore, pScene)
        {
            m_pNpcWaves = pNpcWaves;
            m_bWinOnTimeout = bWinOnTimeout;
        }

        protected override string GetAiName()
        {
            return "roomscene";
        }

        protected override void _UnInit()
        {
            m_oMapClosedDoor.Clear();
            m_oVecWaitAddWave.Clear();
            m_oVecTempWave.Clear();
            // The lists are emptied so a reused controller starts with no doors, queued waves or
            // buff records.
            m_oVecLowHpBuffGiven.Clear();
            if (m_pNpcWaves != null)
            {
                m_pNpcWaves.ClearUnit();
            }
        }

        public bool Win
        {
            get { return m_bWin; }
        }

        public int RegionCount
        {
            // Counts through the wave data's own method, or gives 0 without wave data.
            get { return m_pNpcWaves == null ? 0 : m_pNpcWaves.GetRoomMapRegionCount(); }
        }

        public RoomMapRegion GetRegion(int nRegionIndex)
        {
            if (m_pNpcWaves == null || m_pNpcWaves.Regions == null)
            {
                return null;
            }
            // An out-of-range index gives null instead of throwing; this includes the -1 from
            // GetNextRegionIndex.
            if (nRegionIndex < 0 || nRegionIndex >= m_pNpcWaves.Regions.Count)
            {
                return null;
            }
            return m_pNpcWaves.Regions[nRegionIndex];
        }

        private RoomMapNpcGroup _GetGroup(int nRegionIndex, int nGroupIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            // A group index of -1, meaning no wave yet, also yields null here.
            if (oRegion == null || oRegion.Groups == null || nGroupIndex < 0 || nGroupIndex >= oRegion.Groups.Count)
            {
                return null;
            }
            return oRegion.Groups[nGroupIndex];
        }

        #region 进度
        public int GetCurGroupIndex()
        {
            return m_nCurGroupIndex;
        }

        public int GetCurRegionIndex()
        {
            return m_nCurRegionIndex;
        }

        /// <summary>
        /// The region the current one leads to, -1 when it is the last.
        /// </summary>
        public int GetNextRegionIndex()
        {
            if (m_nNextRegionIndex >= 0)
            {
                return m_nNextRegionIndex;
            }
            RoomMapRegion oRegion = GetRegion(m_nCurRegionIndex);
            // A NextRegionID of 0 or below marks the last region.
            if (oRegion == null || oRegion.NextRegionID <= 0)
            {
                return -1;
            }
            // Regions are matched by ID, not by position: NextRegionID 7 held by the region at
            // index 2 yields 2. The first match wins, and an ID that isn't found gives -1, the
            // same as for the last region.
            for (int i = 0; i < m_pNpcWaves.Regions.Count; i++)
            {
                if (m_pNpcWaves.Regions[i].ID == (uint)oRegion.NextRegionID)
                {
                    return i;
                }
            }
            return -1;
        }

        public RoomMapRegion GetNextRoomMapRegion()
        {
            return GetRegion(GetNextRegionIndex());
        }

        public int GetNpcGroupCount(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            if (oRegion == null || oRegion.Groups == null)
            {
                return 0;
            }
            return oRegion.Groups.Count;
        }

        /// <summary>
        /// The server's view of the fight (online maps): the room continues from there.
        /// </summary>
        public void SetProgress(int nRegionIndex, int nGroupIndex)
        {
            // The indexes aren't range-checked; a bad one only makes later lookups return null.
            // Clearing the cached next region forces a fresh lookup from the new current region.
            m_nCurRegionIndex = nRegionIndex;
            m_nCurGroupIndex = nGroupIndex;
            m_nNextRegionIndex = -1;
        }

        public void SetIsStartRegion(int nTag)
        {
            // Any non-zero tag counts as the start region.
            m_bIsStartRegion = (nTag != 0);
        }

        public bool IsStartRegion()
        {
            return m_bIsStartRegion;
        }

        public void OnFinishRoomSceneGroup(int nTotalFinishGroupCount)
        {
            // The client gets the given total and the scene's m_oLastDeadPos.
            m_pCore.MessageDispatcher.PostMessage(new CFinishRoomSceneGroupMessage(nTotalFinishGroupCount, m_pScene.m_oLastDeadPos));
        }

        /// <summary>
        /// The region is done: the next one becomes current, and the client is told whether this
        /// was the last.
        /// </summary>
        public void OnFinishRoomSceneRegion(int nRegionIndex)
        {
            // The finished region becomes current so that GetNextRegionIndex reads its
            // NextRegionID. For the last region it stays current and keeps its group index.
            m_nCurRegionIndex = nRegionIndex;
            m_nNextRegionIndex = -1;
            int nNext = GetNextRegionIndex();
            bool bIsLast = (nNext < 0);
            m_pCore.MessageDispatcher.PostMessage(new CFinishRoomSceneRegionMessage(nRegionIndex, m_pScene.m_oLastDeadPos, bIsLast));
            if (!bIsLast)
            {
                m_nCurRegionIndex = nNext;
                // The new region has no current wave until CreateNpcGroup is called.
                m_nCurGroupIndex = -1;
            }
        }

        /// <summary>
        /// True when a hero of the player stands inside the region's rectangle (landscape wide,
        /// portrait deep, turned by the region's direction).
        /// </summary>
        public bool HasPlayerInRegion(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            if (oRegion == null || m_pCore.Account == null)
            {
                return false;
            }
            CGeometry2D.CPoint oCenter = new CGeometry2D.CPoint(oRegion.X, oRegion.Y);
            // Without a size, the check falls back to the scene's HasHeroInRange around the centre
            // with 1.0.
            if (oRegion.LandScape <= 0 || oRegion.Portrait <= 0)
            {
                return m_pScene.HasHeroInRange(oCenter, 1.0f);
            }
            // Direction is in degrees; it is shifted by 90 and turned into radians.
            double dAngle = (oRegion.Direction - 90.0f) * CGeometry2D.PI / 180.0;
            double dCos = Math.Cos(dAngle);
            double dSin = Math.Sin(dAngle);
            List<CUnit> oHeros = m_pCore.Account.BattleHeros;
            for (int i = 0; i < oHeros.Count; i++)
            {
                CUnit pHero = oHeros[i];
                // Dead heroes and heroes not in the scene don't count.
                if (pHero == null || pHero.UnitState == EUnitState.EUS_DEAD || !m_pScene.IsExist(pHero))
                {
                    continue;
                }
                // The region's Y is compared with the hero's Z, because the wave file's 2D points
                // lie on the X/Z ground plane.
                double dX = pHero.Position.Coordinate.m_fX - oRegion.X;
                double dY = pHero.Position.Coordinate.m_fZ - oRegion.Y;
                // Rotates the offset into the region's own axes, u along the landscape side and v
                // along the portrait side. With Direction 90 the angle is 0, so u = dX and v = dY.
                // A 10 by 4 region then holds a hero at offset (4, 1.5), since 4 <= 5 and 1.5 <=
                // 2.
                double dU = dX * dCos + dY * dSin;
                double dV = -dX * dSin + dY * dCos;
                // The edges are inclusive.
                if (Math.Abs(dU) <= oRegion.LandScape * 0.5 && Math.Abs(dV) <= oRegion.Portrait * 0.5)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region NPC
        /// <summary>
        /// Creates one NPC at its place in the wave file. Wave NPCs (bActivate) start fighting as
        /// soon as they are in the scene; the others wait for their Activate call.
        /// </summary>
        private CUnit _CreateNpc(RoomMapNpcInfo oInfo, EHeroType eGroupHeroType, int nRegionIndex, bool bActivate)
        {
            // When the factory doesn't know the template ID, a warning is logged, null is returned
            // and the record is left untouched.
            CUnit pUnit = m_pCore.UnitFactory.CreateNpc(oInfo.NpcTID);
            if (pUnit == null)
            {
                CLogProcessor.Instance().LOG_WRN("CRoomSceneController: no npc {0}", oInfo.NpcTID);
                return null;
            }
            // The NPC's own hero type wins over the group's. When both are invalid, the unit keeps
            // the type the factory gave it.
            if (oInfo.HeroType != EHeroType.EHERO_TYPE_INVALIDE)
            {
                pUnit.m_nHeroType = oInfo.HeroType;
            }
            else if (eGroupHeroType != EHeroType.EHERO_TYPE_INVALIDE)
            {
                pUnit.m_nHeroType = eGroupHeroType;
            }
            pUnit.RegionIndex = nRegionIndex;
            pUnit.m_bNeedActivate = bActivate;
            // The record keeps the unit so that the activate and clear checks and ClearNpcInWave
            // can reach it.
            oInfo.Unit = pUnit;

            FloatVector3 oPos = new FloatVector3();
            oPos.m_fX = oInfo.X;
            // Height is the ground level from the scene's block info, or 0 without block info.
            oPos.m_fY = m_pScene.GetBlockInfo() != null ? m_pScene.GetBlockInfo().m_fGroundLevelY : 0f;
            oPos.m_fZ = oInfo.Y;
            // Sampled before AddUnit, so the test below uses the state the add was made under.
            bool bAddNow = m_pScene.IsNpcAllCreate();
            m_pScene.AddUnit(pUnit, oPos, oInfo.Direction);
            // A unit added at once is activated here; a delayed one by the add timer.
            if (bActivate && bAddNow && m_pScene.IsExist(pUnit))
            {
                pUnit.UnitAiMgr.FireEvent("OnActivate");
            }
            return pUnit;
        }

        private void _CreateNpcs(List<RoomMapNpcInfo> oVecNpc, EHeroType eGroupHeroType, int nRegionIndex, bool bActivate)
        {
            if (oVecNpc == null)
            {
                return;
            }
            for (int i = 0; i < oVecNpc.Count; i++)
            {
                _CreateNpc(oVecNpc[i], eGroupHeroType, nRegionIndex, bActivate);
            }
        }

        /// <summary>
        /// Records whose unit was never created are skipped.
        /// </summary>
        private void _ActivateNpcs(List<RoomMapNpcInfo> oVecNpc)
        {
            if (oVecNpc == null)
            {
                return;
            }
            for (int i = 0; i < oVecNpc.Count; i++)
            {
                CUnit pUnit = oVecNpc[i].Unit;
                if (pUnit == null)
                {
                    continue;
                }
                // Units already in the scene get OnActivate at once. Units still waiting to be
                // added are activated by ID through the scene instead.
                if (m_pScene.IsExist(pUnit))
                {
                    pUnit.UnitAiMgr.FireEvent("OnActivate");
                }
                else
                {
                    m_pScene.ActivateUnit(pUnit.UnitID);
                }
            }
        }

        private static bool _IsUnitDead(CUnit pUnit)
        {
            if (pUnit.UnitState == EUnitState.EUS_DEAD)
            {
                return true;
            }
            IAttributes oAttr = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // HP at or below 0 counts as dead before the state changes. A unit without an
            // attribute component is dead only by its state.
            return oAttr != null && oAttr[EAttribute.ATTR_HP] <= 0;
        }

        /// <summary>
        /// Every NPC of the list was created and is dead (or was taken out of the wave).
        /// </summary>
        private static bool _IsNpcsClear(List<RoomMapNpcInfo> oVecNpc)
        {
            // A null list counts as clear, and so does an empty one, through the loop.
            if (oVecNpc == null)
            {
                return true;
            }
            for (int i = 0; i < oVecNpc.Count; i++)
            {
                CUnit pUnit = oVecNpc[i].Unit;
                // A record with no unit, such as a wave not created yet, keeps the list from
                // clearing.
                if (pUnit == null)
                {
                    return false;
                }
                if (!_IsUnitDead(pUnit))
                {
                    return false;
                }
            }
            return true;
        }

        public void CreateStaticNpc(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            if (oRegion == null)
            {
                return;
            }
            // Static NPCs get no group hero type and are created waiting; ActivateStaticNpc wakes
            // them.
            _CreateNpcs(oRegion.StaticNpcs, EHeroType.EHERO_TYPE_INVALIDE, nRegionIndex, false);
        }

        public void ActivateStaticNpc(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            if (oRegion == null)
            {
                return;
            }
            _ActivateNpcs(oRegion.StaticNpcs);
        }

        public void CreatePreNpc(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            if (oRegion == null || oRegion.PreGroup == null)
            {
                return;
            }
            // The pre group uses its own hero type and waits for ActivatePreNpc.
            _CreateNpcs(oRegion.PreGroup.Npcs, oRegion.PreGroup.m_nHeroType, nRegionIndex, false);
        }

        public void ActivatePreNpc(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            if (oRegion == null || oRegion.PreGroup == null)
            {
                return;
            }
            _ActivateNpcs(oRegion.PreGroup.Npcs);
        }

        /// <summary>
        /// Brings in one wave; it becomes the current group of its region.
        /// </summary>
        public void CreateNpcGroup(int nRegionIndex, int nGroupIndex)
        {
            RoomMapNpcGroup oGroup = _GetGroup(nRegionIndex, nGroupIndex);
            if (oGroup == null)
            {
                CLogProcessor.Instance().LOG_WRN("CRoomSceneController::CreateNpcGroup, no group {0} {1}", nRegionIndex, nGroupIndex);
                return;
            }
            // The cursor moves to this wave before its NPCs are created, whatever wave came
            // before.
            m_nCurRegionIndex = nRegionIndex;
            m_nCurGroupIndex = nGroupIndex;
            _CreateNpcs(oGroup.Npcs, oGroup.m_nHeroType, nRegionIndex, true);
        }

        public bool RegionClear(int nRegionIndex, int nGroupIndex)
        {
            RoomMapNpcGroup oGroup = _GetGroup(nRegionIndex, nGroupIndex);
            if (oGroup == null)
            {
                return false;
            }
            // False for unknown indexes; otherwise true when every record of the wave has a dead
            // unit.
            return _IsNpcsClear(oGroup.Npcs);
        }

        public bool RegionPreNpcClear(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            if (oRegion == null)
            {
                return false;
            }
            if (oRegion.PreGroup == null)
            {
                // A region without a pre group counts as clear, while an unknown region does not.
                return true;
            }
            return _IsNpcsClear(oRegion.PreGroup.Npcs);
        }

        public bool RegionStaticNpcClear(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            if (oRegion == null)
            {
                return false;
            }
            return _IsNpcsClear(oRegion.StaticNpcs);
        }

        /// <summary>
        /// Queues the groups of another wave file (read like the map's own, under Tables/); they
        /// are created by CheckWait2AddWaves.
        /// </summary>
        public void AddTempNpcWave(string strWaveFile)
        {
            // The path is the resource directory, then "Tables/", then the file name.
            RoomMapNpcWaves pWaves = RoomMapNpcWaves.Read(m_pCore, m_pCore.ResourceDirPath + "Tables/" + strWaveFile);
            if (pWaves == null || pWaves.Regions == null)
            {
                CLogProcessor.Instance().LOG_WRN("CRoomSceneController::AddTempNpcWave, bad wave file {0}", strWaveFile);
                return;
            }
            for (int i = 0; i < pWaves.Regions.Count; i++)
            {
                for (int j = 0; j < pWaves.Regions[i].Groups.Count; j++)
                {
                    // Groups without NPCs are dropped. The other file's regions are flattened, and
                    // its groups are queued in file order.
                    if (pWaves.Regions[i].Groups[j].Npcs.Count > 0)
                    {
                        m_oVecWaitAddWave.Add(pWaves.Regions[i].Groups[j]);
                    }
                }
            }
        }

        public void CheckWait2AddWaves()
        {
            if (m_oVecWaitAddWave.Count == 0)
            {
                return;
            }
            // A new list is swapped in before creating, so waves queued while this loop runs wait
            // for the next call instead of joining this one.
            List<RoomMapNpcGroup> oWaves = m_oVecWaitAddWave;
            m_oVecWaitAddWave = new List<RoomMapNpcGroup>();
            for (int i = 0; i < oWaves.Count; i++)
            {
                // Temp NPCs go into the current region and are created active. They don't move the
                // group cursor.
                _CreateNpcs(oWaves[i].Npcs, oWaves[i].m_nHeroType, m_nCurRegionIndex, true);
                m_oVecTempWave.Add(oWaves[i]);
            }
        }

        /// <summary>
        /// Role IDs of the NPCs queued by AddTempNpcWave and not created yet.
        /// </summary>
        public List<uint> GetAllWaitAdd2Npc()
        {
            // One entry per queued NPC, with duplicates kept; the list is empty when nothing is
            // queued.
            List<uint> oVecRoleID = new List<uint>();
            for (int i = 0; i < m_oVecWaitAddWave.Count; i++)
            {
                for (int j = 0; j < m_oVecWaitAddWave[i].Npcs.Count; j++)
                {
                    oVecRoleID.Add(m_oVecWaitAddWave[i].Npcs[j].NpcTID);
                }
            }
            return oVecRoleID;
        }

        /// <summary>
        /// Takes the unit out of whatever wave holds it, so the wave's clear check no longer waits
        /// for it.
        /// </summary>
        public void ClearNpcInWave(CUnit pUnit)
        {
            if (pUnit == null)
            {
                return;
            }
            // Gathers the NPC lists to search: static, pre and wave lists of every region, plus
            // the created temp waves. Queued waves are not searched.
            List<List<RoomMapNpcInfo>> oLists = new List<List<RoomMapNpcInfo>>();
            if (m_pNpcWaves != null && m_pNpcWaves.Regions != null)
            {
                for (int i = 0; i < m_pNpcWaves.Regions.Count; i++)
                {
                    RoomMapRegion oRegion = m_pNpcWaves.Regions[i];
                    oLists.Add(oRegion.StaticNpcs);
                    if (oRegion.PreGroup != null)
                    {
                        oLists.Add(oRegion.PreGroup.Npcs);
                    }
                    for (int j = 0; j < oRegion.Groups.Count; j++)
                    {
                        oLists.Add(oRegion.Groups[j].Npcs);
                    }
                }
            }
            for (int i = 0; i < m_oVecTempWave.Count; i++)
            {
                oLists.Add(m_oVecTempWave[i].Npcs);
            }
            for (int i = 0; i < oLists.Count; i++)
            {
                if (oLists[i] == null)
                {
                    continue;
                }
                // Matches by reference. Every record holding the unit is removed, and the unit
                // itself is left untouched.
                oLists[i].RemoveAll(delegate(RoomMapNpcInfo oInfo) { return oInfo.Unit == pUnit; });
            }
        }
        #endregion

        #region 门
        public void CloseDoorByDoorID(uint dwDoorID)
        {
            // An already closed door returns early, so a second close makes no second block.
            if (m_pNpcWaves == null || m_pNpcWaves.AllDoors == null || m_oMapClosedDoor.ContainsKey(dwDoorID))
            {
                return;
            }
            RoomMapDoorInfo oDoor;
            if (!m_pNpcWaves.AllDoors.TryGetValue(dwDoorID, out oDoor))
            {
                CLogProcessor.Instance().LOG_WRN("CRoomSceneController::CloseDoorByDoorID, no door {0}", dwDoorID);
                return;
            }
            // The block ID returned by the scene is the only handle OpenDoorByDoorID has to reopen
            // the door.
            uint dwBlockID = m_pScene.CloseDoor(oDoor.X, oDoor.Y, oDoor.LandScape, oDoor.Portrait, oDoor.Direction);
            m_oMapClosedDoor[dwDoorID] = dwBlockID;
        }

        public void OpenDoorByDoorID(uint dwDoorID)
        {
            uint dwBlockID;
            if (!m_oMapClosedDoor.TryGetValue(dwDoorID, out dwBlockID))
            {
                return;
            }
            // The entry is removed first. Opening a door that isn't closed does nothing.
            m_oMapClosedDoor.Remove(dwDoorID);
            m_pScene.OpenDoor(dwBlockID);
        }

        public void CloseDoor(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            if (oRegion == null || oRegion.Doors == null)
            {
                return;
            }
            for (int i = 0; i < oRegion.Doors.Count; i++)
            {
                CloseDoorByDoorID(oRegion.Doors[i]);
            }
        }

        public void OpenDoor(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            if (oRegion == null || oRegion.Doors == null)
            {
                return;
            }
            for (int i = 0; i < oRegion.Doors.Count; i++)
            {
                OpenDoorByDoorID(oRegion.Doors[i]);
            }
        }

        public void CloseAllDoor()
        {
            if (m_pNpcWaves == null || m_pNpcWaves.AllDoors == null)
            {
                return;
            }
            // CloseDoorByDoorID writes only m_oMapClosedDoor, so the AllDoors keys being
            // enumerated stay unchanged.
            foreach (uint dwDoorID in m_pNpcWaves.AllDoors.Keys)
            {
                CloseDoorByDoorID(dwDoorID);
            }
        }
        #endregion

        #region 表现
        public void PlayChat(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            // A missing or empty chat ID posts nothing; PlayCutScene follows the same rule.
            if (oRegion == null || string.IsNullOrEmpty(oRegion.chatID))
            {
                return;
            }
            m_pCore.MessageDispatcher.PostMessage(new ChatMessage(oRegion.chatID));
        }

        public void PlayCutScene(int nRegionIndex)
        {
            RoomMapRegion oRegion = GetRegion(nRegionIndex);
            if (oRegion == null || string.IsNullOrEmpty(oRegion.CutScene))
            {
                return;
            }
            m_pCore.MessageDispatcher.PostMessage(new CutSceneMessage(oRegion.CutScene));
        }
        #endregion

        #region 英雄
        /// <summary>
        /// A dead current hero is replaced by the next living one.
        /// </summary>
        public void CheckHeroChange()
        {
            CUnit pHero = m_pCore.Account.CurHero;
            // Acts only on a dead current hero; the account's OnHeroDead chooses what follows.
            if (pHero == null || pHero.UnitState != EUnitState.EUS_DEAD)
            {
                return;
            }
            m_pCore.Account.OnHeroDead(pHero);
        }

        /// <summary>
        /// Gives the map's low-HP buff once to each hero that drops below LOW_HP_PERCENT.
        /// </summary>
        public void CheckLowHp()
        {
            MapCfg pMapCfg = m_pScene.MapCfg;
            // A buff ID of 0 means the map has no low-HP buff.
            if (pMapCfg == null || pMapCfg.m_wLowHpBuffID == 0)
            {
                return;
            }
            List<CUnit> oHeros = m_pCore.Account.BattleHeros;
            for (int i = 0; i < oHeros.Count; i++)
            {
                CUnit pHero = oHeros[i];
                if (pHero == null || pHero.UnitState == EUnitState.EUS_DEAD || m_oVecLowHpBuffGiven.Contains(pHero.UnitID))
                {
                    continue;
                }
                IAttributes oAttr = pHero.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                if (oAttr == null || oAttr[EAttribute.ATTR_MAX_HP] <= 0)
                {
                    continue;
                }
                // Cross-multiplied instead of divided. HP 29 of 100 gives 2900 < 3000 and gets the
                // buff, while HP 30 gives 3000 and is skipped.
                if (oAttr[EAttribute.ATTR_HP] * 100 >= oAttr[EAttribute.ATTR_MAX_HP] * LOW_HP_PERCENT)
                {
                    continue;
                }
                BuffList oBuffList = pHero.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (oBuffList == null)
                {
                    continue;
                }
                // The buff uses the map's level and names the hero as its own source.
                oBuffList.AddBuff(pMapCfg.m_wLowHpBuffID, pMapCfg.m_wLowHpBuffLevel, pHero.UnitID, EBuffSource.Other, 0);
                // A hero is recorded only after AddBuff. A hero skipped for lack of a buff list is
                // therefore checked again on the next call.
                m_oVecLowHpBuffGiven.Add(pHero.UnitID);
            }
        }

        /// <summary>
        /// Tells the client which hero type the given group (the current one when null) favours,
        /// whenever that changes.
        /// </summary>
        public void CheckHeroChangeByType(RoomMapNpcGroup oGroup)
        {
            if (oGroup == null)
            {
                // With a group index of -1 no group is found, so the type becomes invalid.
                oGroup = _GetGroup(m_nCurRegionIndex, m_nCurGroupIndex);
            }
            EHeroType eType = oGroup != null ? oGroup.m_nHeroType : EHeroType.EHERO_TYPE_INVALIDE;
            // Posts only on change: two successive groups of the same type post once.
            if (eType == m_ePostedPriorHeroType)
            {
                return;
            }
            m_ePostedPriorHeroType = eType;
            m_pCore.MessageDispatcher.PostMessage(new PriorHeroTypeMessage(eType));
        }
        #endregion

        #region 结算
        public bool WinOnTimeout()
        {
            return m_bWinOnTimeout;
        }

        /// <summary>
        /// The map's reward star conditions with their results; frozen when the fight ends.
        /// </summary>
        public List<RewardStarState> VecRewardStarState
        {
            get
            {
                if (m_oVecRewardStarState != null)
                {
                    return m_oVecRewardStarState;
                }
                // Before the fight ends, each read rebuilds the list, so the results follow the
                // fight as it goes.
                return _CheckRewardStars();
            }
        }

        private List<RewardStarState> _CheckRewardStars()
        {
            List<RewardStarState> oVecState = new List<RewardStarState>();
            if (m_pScene.MapCfg == null)
            {
                return oVecState;
            }
            List<string> oConditions = m_pScene.MapCfg.RewardStarConditionList;
            for (int i = 0; i < oConditions.Count; i++)
            {
                RewardStarState oState = new RewardStarState();
                oState.RewardStarCondition = oConditions[i];
                // Each condition string is checked by RewardStarConditionMgr against this
                // controller.
                oState.Success = m_pCore.RewardStarConditionMgr.Check(this, oConditions[i]);
                oVecState.Add(oState);
            }
            return oVecState;
        }

        /// <summary>
        /// Stars earned: the reward star conditions met. None before a win.
        /// </summary>
        public uint GetRewardStar()
        {
            if (!m_bWin)
            {
                return 0;
            }
            uint dwStar = 0;
            // Counts the met conditions: 3 conditions with 2 met give 2 stars.
            List<RewardStarState> oVecState = VecRewardStarState;
            for (int i = 0; i < oVecState.Count; i++)
            {
                if (oVecState[i].Success)
                {
                    dwStar++;
                }
            }
            return dwStar;
        }

        /// <summary>
        /// Ends the fight as won, once: the stars are fixed, the player's heroes stop and stand
        /// idle, the other units stop, and the client is told.
        /// </summary>
        public void OnWinCampaign()
        {
            if (m_bFinished)
            {
                return;
            }
            m_bFinished = true;
            m_bWin = true;
            // Frozen before the scene stops, so later reads of VecRewardStarState and
            // GetRewardStar return these results.
            m_oVecRewardStarState = _CheckRewardStars();
            m_pScene.StopSceneKeepPost();
            m_pScene.ChangeAllAi();
            m_pCore.MessageDispatcher.PostMessage(new SuccessCampaignMessage());
        }

        public void OnFailCampaign()
        {
            if (m_bFinished)
            {
                return;
            }
            m_bFinished = true;
            m_bWin = false;
            // A loss also freezes the results, but GetRewardStar still returns 0 because m_bWin is
            // false.
            m_oVecRewardStarState = _CheckRewardStars();
            m_pScene.StopSceneKeepPost();
            // Unlike a win, a loss calls StopAllAi on the scene instead of ChangeAllAi.
            m_pScene.StopAllAi();
            m_pCore.MessageDispatcher.PostMessage(new FailCampaignMessage());
        }
        #endregion
    }
}

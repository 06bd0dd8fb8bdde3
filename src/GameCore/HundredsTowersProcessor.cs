using System.Collections.Generic;
namespace GameCore
{
    public class HundredsTowersProcessor
    {
        private CCore core;
        /// <summary>
        /// Per-account tower record from the constructor; every handler below reads or writes its
        /// fields directly.
        /// </summary>
        private HundredsTowersInfo hundredsTowersInfo;
        /// <summary>
        /// Serves as both the star total of a fully cleared layer (GetTopTowerLayer) and the number
        /// of map IDs per layer (ToMapID, StartHundredsTowers).
        /// </summary>
        private const ushort fullStars = 9;
        /// <summary>
        /// Set by ToTheTopLayerSuccess and zeroed by OnResetHundredsTowersSuccess.
        /// </summary>
        private uint topLayer;
        /// <summary>
        /// Buff list of the latest reward reply; GetThroughAttribute returns it.
        /// </summary>
        private List<TowersBuffValueInfo> m_oBuffList;
        /// <summary>
        /// Reward values from the latest to-top, win-layer or SaoDang reply;
        /// GetThroughorSaoDangDropConf builds a drop from them.
        /// </summary>
        public uint m_dwMoney;
        public uint m_dwYuanbao;
        public List<ItemChangeInfo> m_oItems;
        /// <summary>
        /// Daily reset limit, which is the global config value plus one once the VIP threshold is
        /// met.
        /// </summary>
        private uint m_dwResetLimit;
        /// <summary>
        /// Records that the VIP extra reset was added, so the constructor and OnVipChange together
        /// add it at most once.
        /// </summary>
        private bool bAddedOne;

        /// <summary>
        /// Zero after construction; UpdateLayerBoxInfo sets it to the layer whose box was just
        /// recorded.
        /// </summary>
        public uint NeedOpenBoxLayer { get; set; }

        /// <summary>
        /// Inclusive bounds that CanStartHundredsTowers applies to the requested map ID.
        /// </summary>
        private ushort MinLayer = 20000;
        private ushort MaxLayer = 30000;

        /// <summary>
        /// Replaced in the constructor by m_wHundredsTowersBaseMap from global config row 1.
        /// </summary>
        public ushort TowerMapBaseID = 20000;

        public BattleDropInfo LayerDropInfo { get; set; }

        public uint ResetLimit()
        {
            return m_dwResetLimit;
        }

        public bool IsComplete()
        {
            return hundredsTowersInfo.m_bAlreadyTop;
        }

        /// <summary>
        /// Layer and difficulty of the most recent start, read by GetPreChallengeLayer and
        /// GetPreChallengeMod.
        /// </summary>
        private uint curLayer = 1;
        private uint curMod = 1;

        /// <summary>
        /// Loads the reset limit and base map ID from global config row 1 and checks the VIP level
        /// against the extra-reset threshold. It starts curLayer at the stored last layer and
        /// copies the saved temporary rewards and buff list into this object's fields.
        /// </summary>
        public HundredsTowersProcessor(CCore core, HundredsTowersInfo hundredsTowersInfo)
        {
            this.core = core;
            this.hundredsTowersInfo = hundredsTowersInfo;
            m_dwResetLimit = core.TableMgr.GlobalTable.GetGlobalCfg((ushort)1).m_dwTowersResetLimit;
            if (!bAddedOne)
            {
                // A VIP level equal to the threshold already qualifies, because the comparison is
                // >=.
                if (core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_btVipLevel >= core.TableMgr.GlobalTable.GetGlobalCfg((ushort)1).m_btExtraTowersResetVipLevel)
                {
                    m_dwResetLimit++;
                    bAddedOne = true;
                }
            }
            TowerMapBaseID = core.TableMgr.GlobalTable.GetGlobalCfg((ushort)1).m_wHundredsTowersBaseMap;
            curLayer = hundredsTowersInfo.m_dwLastLayer;
            NeedOpenBoxLayer = 0;
            LayerDropInfo = null;

            //备份数据
            this.m_oBuffList = this.hundredsTowersInfo.m_oBuffList;
            this.m_dwMoney = this.hundredsTowersInfo.m_dwTempMoney;
            this.m_dwYuanbao = this.hundredsTowersInfo.m_dwTempYuanbao;
            this.m_oItems = this.hundredsTowersInfo.m_oTempItems;
        }

        /// <summary>
        /// Accepts 1 to 4 heroes. Each hero must exist on the account, and the map must exist, lie
        /// within MinLayer..MaxLayer and be one of the two tower map types. Any failed check
        /// returns false before a scene is entered.
        /// </summary>
        private bool CanStartHundredsTowers(ushort mapID, List<uint> heroIDList)
        {
            // 空指针判断
            if (heroIDList == null) // 没有英雄
            {
                return false;
            }
            if (heroIDList.Count <1 || heroIDList.Count > 4)
            {
                return false;
            }

            // 范围判断
            if (mapID < MinLayer || mapID > MaxLayer)
            {
                return false;
            }

            // 判断系统英雄是否存在
            for (int i = 0; i < heroIDList.Count; i++)
            {
                if (core.GetAccount().GetSingleHero(heroIDList[i]) == null)
                {
                    return false;
                }
            }

            MapCfg mapCfg = core.MapTableMgr.GetMap(mapID);
            if (mapCfg == null)
            {
                return false;
            }
            if (mapCfg.MapType != EMapType.EMT_HUNDREDS_TOWERS && mapCfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                return false;
            }

            // More than one remaining attempt is refused. Only 0 or 1 can proceed.
            if (hundredsTowersInfo.m_dwLeftCount > 1)
            {
                return false;
            }

            // Zero attempts together with layer 0 is the state OnSaoDangTowerSuccess leaves
            // behind, so no run can start until a reset or day pass sets the layer back to 1.
            if (hundredsTowersInfo.m_dwLeftCount == 0 && hundredsTowersInfo.m_dwCurrentLayer == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the local checks and then asks core to enter the scene. curLayer and curMod change
        /// only after the scene entry succeeds, so a failed start leaves the previous values.
        /// </summary>
        public bool StartHundredsTowers(ushort mapID, List<uint> heroIDList)
        {

            if (!CanStartHundredsTowers(mapID, heroIDList))
            {
                return false;
            }

            // 组织数据
            EnterSceneInfo info = new EnterSceneInfo();
            info.m_oVecHeroID = heroIDList;
            nResultCode = ECliRetCode.ECRC_FAIL;
            // 状体机
            if (!core.EnterScene(mapID, info))
            {
                return false;
            }

            // This reverses ToMapID. Example with base 20000 and map 20013: offset 13 gives layer
            // 13/9+1=2 and mod 13%3+1=2. Since npc*3 is a multiple of 3, curMod always equals the
            // difficulty that was encoded.
            curLayer = (uint)((mapID - TowerMapBaseID) / fullStars + 1);
            curMod = (uint)((mapID - TowerMapBaseID) % 3 + 1);

            return true;
            
        }

        /// <summary>
        /// Buff choices offered for purchase; UpdateAfterFinishScene replaces it with the server's
        /// list, and SetAttributeForBuy can also replace it.
        /// </summary>
        private List<TowersBuffValueInfo> AttributeForBuy = new List<TowersBuffValueInfo>();
        private ECliRetCode nResultCode = ECliRetCode.ECRC_FAIL;

        

        public List<TowersBuffValueInfo> GetAttributeForBuy()
        {
            return AttributeForBuy;
        }

        public void SetAttributeForBuy(List<TowersBuffValueInfo> buff)
        {
            AttributeForBuy = buff;
        }

        /// <summary>
        /// Only sends the request and returns whether sending succeeded; AttributeForBuy is not
        /// changed here.
        /// </summary>
        public bool RequestAttributeForBuy()
        {
            PtcC2GReq_GetRandomBuffList req = (PtcC2GReq_GetRandomBuffList)core.GetSendProtocolTemplate(PtcC2GReq_GetRandomBuffList.PROTOCOL_TYPE);
            return core.SendProtocol(req);
        }


        public List<TowersBuffValueInfo> GetThroughAttribute()
        {
            return m_oBuffList;
        }

        /// <summary>
        /// Builds a fresh DropConf from the saved reward fields. Each saved item becomes one drop
        /// entry, with its delta stored as m_wItemNumRand1. The cast to ushort keeps only the low
        /// 16 bits of the yuanbao value.
        /// </summary>
        public DropConf GetThroughorSaoDangDropConf()
        {
            DropConf dropConf = new DropConf();
            dropConf.m_nGold = (int)m_dwMoney;
            dropConf.m_wYuanBao = (ushort)m_dwYuanbao;
            for (int i = 0; i < m_oItems.Count; i++)
            {
                DropItemConf item = new DropItemConf();
                item.m_dwItemID = m_oItems[i].m_dwItemID;
                item.m_wItemNumRand1 = m_oItems[i].m_wItemDelta;
                dropConf.m_oVecDropsItem.Add(item);
            }
            return dropConf;
        }

        public uint GetPreChallengeLayer()
        {
            return curLayer;
        }

        public uint GetPreChallengeMod()
        {
            return curMod;
        }

        /// <summary>
        /// Returns 0 when there is no scene, no map config or a non-tower map. Otherwise it asks
        /// the scene's room controller for the star count.
        /// </summary>
        public uint GetRewardStar()
        {
            if (core.Scene == null)
            {
                return 0;
            }

            if (core.Scene.MapCfg == null)
            {
                return 0;
            }
            if (core.Scene.MapCfg.MapType != EMapType.EMT_HUNDREDS_TOWERS && core.Scene.MapCfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                return 0;
            }

            CRoomSceneController control = core.Scene.SceneController as CRoomSceneController;
            return control.GetRewardStar();

        }

        /// <summary>
        /// Always returns a new one-entry list: magical attack with value 100.
        /// </summary>
        public List<TowersBuffValueInfo> GetAtt()
        {
            List<TowersBuffValueInfo> atts = new List<TowersBuffValueInfo>();
            TowersBuffValueInfo att = new TowersBuffValueInfo();
            att.m_etype = EAttribute.ATTR_MAGICAL_ATTACK;
            att.m_nvalue = 100;
            atts.Add(att);
            return atts;
        }

        /// <summary>
        /// Reports the finished tower scene with the star grade, map type, win flag and current AI
        /// state. It returns false when the scene is not a tower map or the RPC cannot be issued.
        /// </summary>
        public bool FinishHundredsTowers()
        {
            if (core.Scene == null)
            {
                return false;
            }

            if (core.Scene.MapCfg == null)
            {
                return false;
            }

            if (core.Scene.MapCfg.MapType != EMapType.EMT_HUNDREDS_TOWERS && core.Scene.MapCfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                return false;
            }

            CRoomSceneController control = core.Scene.SceneController as CRoomSceneController;
            FinishSceneArg req = new FinishSceneArg();
            req.m_oFinishSceneInfo.m_dwGrade = GetRewardStar();
            req.m_oFinishSceneInfo.m_eMapType = core.Scene.MapCfg.MapType;
            req.m_oFinishSceneInfo.m_bIsWin = control.Win;
            req.m_oFinishSceneInfo.m_btAiState = (byte)core.GetCurAiState();
            if (!core.CallRpc(134, req))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// npc counts from 0 and difficulty from 1, and layer 0 is treated as layer 1. Example: npc
        /// 1, difficulty 2, layer 2 gives 20000+9+3+1=20013 with base 20000. The result for npc 2,
        /// difficulty 3 is the last ID of the layer.
        /// </summary>
        public uint ToMapID(uint npc, uint difficulty, uint layer)
        {
            if (layer == 0)
            {
                layer = 1;
            }
            return TowerMapBaseID + (layer - 1) * fullStars + npc * 3 + (difficulty - 1);
        }

        /// <summary>
        /// Looks the map up through the singleton core rather than this.core. The uint map ID is
        /// cast to ushort for the lookup.
        /// </summary>
        public uint GetBossID(uint npc, uint difficulty, uint layer)
        {
            uint mapID = ToMapID(npc, difficulty, layer);
            return CSingletonCore.Instance().Core.MapTableMgr.GetMap((ushort)mapID).m_wBossID;
        }

        public TowersLayerPrizeCfg GetPrizeCfg(uint layer)
        {
            return CSingletonCore.Instance().Core.TableMgr.TowersLayerPrizeTable.GetTowersLayerPrizeCfg((ushort)layer);
        }

        /// <summary>
        /// Only sends the reset request. The run state changes in OnResetHundredsTowersSuccess.
        /// </summary>
        public bool ResetHundredsTowers()
        {
            PtcC2GReq_ResetHundredsTowers req = (PtcC2GReq_ResetHundredsTowers)core.GetSendProtocolTemplate(PtcC2GReq_ResetHundredsTowers.PROTOCOL_TYPE);
            return core.SendProtocol(req);
        }

        /// <summary>
        /// Applies a successful reset. It uses the server's attempt and reset counts, returns to
        /// layer 1 and clears stars, buffs and the top flags. Star boxes, layer details and saved
        /// rewards are kept.
        /// </summary>
        public void OnResetHundredsTowersSuccess(uint dwLeftCount,uint resetCount)
        {
            hundredsTowersInfo.m_dwLeftCount = dwLeftCount;
            hundredsTowersInfo.m_dwResetCount = resetCount;
            topLayer = 0;
            hundredsTowersInfo.m_bUsedToTheTop = false;
            hundredsTowersInfo.m_dwTotalStars = 0;
            hundredsTowersInfo.m_dwCurrentLayer = 1;
            hundredsTowersInfo.m_wCurrentNpcID = 0;
            hundredsTowersInfo.m_oBuffList.Clear();
            hundredsTowersInfo.m_oRandomBuffList.Clear();
            hundredsTowersInfo.m_dwCurrentTotalStars = 0;
            hundredsTowersInfo.m_bAlreadyTop = false;
        }

        public bool ToTheTopTower()
        {
            PtcC2GReq_ToTheTopTower req = (PtcC2GReq_ToTheTopTower)core.GetSendProtocolTemplate(PtcC2GReq_ToTheTopTower.PROTOCOL_TYPE);
            return core.SendProtocol(req);
        }

        /// <summary>
        /// Counts consecutive fully starred layers starting at layer 1, stopping at the first
        /// missing layer or the first one below 9 stars. Example: layers 1 and 2 at 9 stars and
        /// layer 3 at 7 gives 2. The loop checks keys only up to the dictionary's entry count.
        /// </summary>
        public uint GetTopTowerLayer()
        {
            uint layarCount = (uint)hundredsTowersInfo.m_oHundredsTowersDetails.Count;
            uint result = 0;
            for (uint i=1; i<=layarCount; i++)
            {
                if (hundredsTowersInfo.m_oHundredsTowersDetails.ContainsKey(i))
                {
                    HundredsTowersDetailInfo detailInfo = hundredsTowersInfo.m_oHundredsTowersDetails[i];
                    ushort curLayarTotalStars = (ushort)(detailInfo.m_wStarNumber1 + detailInfo.m_wStarNumber2 + detailInfo.m_wStarNumber3);
                    if (curLayarTotalStars == fullStars)
                    {
                        result ++;
                    }
                    else
                    {
                        break;
                    }

                }
                else
                    break;
            }
            return result;
        }

        public uint GetStarsForAward()
        {
            // This is the account-wide star total that CanOpenStarsBox compares against box costs,
            // not the per-run star count.
            return core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwHundredsTowersStars;
           
        }

        public List<uint> GetTowersHeros()
        {
            return hundredsTowersInfo.m_oTowersTeam.m_oHeros;
        }

        public uint GetTotalStarsForBuying()
        {
            return hundredsTowersInfo.m_dwTotalStars;
        }

        public HundredsTowersInfo GetCurrentInfo()
        { 
            return hundredsTowersInfo;
        }

        /// <summary>
        /// The stored npc ID counts only when a saved process exists; otherwise 0 is returned.
        /// </summary>
        public ushort GetCurrentNpcID()
        {
            if (hundredsTowersInfo.m_bSavedProcess == true)
            {
                return hundredsTowersInfo.m_wCurrentNpcID;
            }
            else
            {
                return 0;
            }
        }

        public void UpdateTowersInfo(uint leftCount, uint currentLayer, ushort npcID, HeroTeamInfo teamInfo)
        {
            hundredsTowersInfo.m_dwLeftCount = leftCount;
            hundredsTowersInfo.m_dwCurrentLayer = currentLayer;
            hundredsTowersInfo.m_wCurrentNpcID = npcID;
            hundredsTowersInfo.m_oTowersTeam = teamInfo;
        }

        /// <summary>
        /// Applies the to-top reply. It sets the current layer to the reached layer, replaces the
        /// buff list, makes the reply's added stars the run total, and zeroes the stars for buying
        /// buffs. It also marks the purchase as done and refreshes this object's saved reward
        /// fields.
        /// </summary>
        public void ToTheTopLayerSuccess(uint layer, List<TowersBuffValueInfo> buffList, uint money, uint yuanbao, List<ItemChangeInfo> items, ushort addedStars, ECliRetCode result)
        {
            topLayer = layer;
            hundredsTowersInfo.m_dwCurrentLayer = topLayer;
            hundredsTowersInfo.m_bUsedToTheTop = true;
            hundredsTowersInfo.m_oBuffList.Clear();
            hundredsTowersInfo.m_oBuffList = buffList;
            hundredsTowersInfo.m_dwCurrentTotalStars = addedStars;
            hundredsTowersInfo.m_dwTotalStars = 0;
            hundredsTowersInfo.m_bAlreadyBuy = true;
            // Only this result code marks the tower complete. Other codes leave m_bAlreadyTop
            // unchanged.
            if (result == ECliRetCode.ECRC_TOWERS_REACH_TOP)
            {
                hundredsTowersInfo.m_bAlreadyTop = true;
            }

            //备份数据
            this.m_oBuffList = buffList;
            this.m_dwMoney = money;
            this.m_dwYuanbao = yuanbao;
            this.m_oItems = items;
            
        }

        /// <summary>
        /// Returns null outside a tower scene or when the controller is not a CRoomSceneController.
        /// On the real-tower map type it builds a list that marks every configured condition as met
        /// without asking the controller.
        /// </summary>
        public List<RewardStarState> GetRewardStarState()
        {
            if (core.Scene == null)
            {
                return null;
            }

            if (core.Scene.MapCfg == null)
            {
                return null;
            }
            if (core.Scene.MapCfg.MapType != EMapType.EMT_HUNDREDS_TOWERS && core.Scene.MapCfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                return null;
            }

            if (core.Scene.MapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                List<RewardStarState> resultList = new List<RewardStarState>();
                foreach (string condition in core.Scene.MapCfg.RewardStarConditionList)
                {
                    RewardStarState resultState = new RewardStarState();
                    resultState.RewardStarCondition = condition;
                    resultState.Success = true;
                    resultList.Add(resultState);
                }
                return resultList;
            }

            CRoomSceneController control = core.Scene.SceneController as CRoomSceneController;
            if (control == null)
            {
                return null;
            }
            return control.VecRewardStarState;
        }

        /// <summary>
        /// Applies the layer-update notification. It sets the current layer, the stars for buying,
        /// the run stars, the account-wide stars and the npc, and the server's list becomes the
        /// buff choices.
        /// </summary>
        public void UpdateAfterFinishScene(PtcG2CNtf_UpdateTowersLayer protocol)
        {
            hundredsTowersInfo.m_dwCurrentLayer = protocol.m_dwCurrentLayer;
            hundredsTowersInfo.m_dwTotalStars = protocol.m_dwStarsForBuyBuff;
            hundredsTowersInfo.m_dwCurrentTotalStars = protocol.m_dwCurrentTotalStars;
            core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwHundredsTowersStars = protocol.m_dwStarsForSort;
            hundredsTowersInfo.m_wCurrentNpcID = protocol.m_wNpcID;
            AttributeForBuy = protocol.m_oBuffList;

            // Inserts or overwrites the finished layer's detail under m_dwLastLayer, which is the
            // data GetTopTowerLayer scans.
            if (hundredsTowersInfo.m_oHundredsTowersDetails.ContainsKey(protocol.m_dwLastLayer))
            {
                hundredsTowersInfo.m_oHundredsTowersDetails[protocol.m_dwLastLayer] = protocol.m_oHundredsTowersDetail;
            }
            else
            {
                hundredsTowersInfo.m_oHundredsTowersDetails.Add(protocol.m_dwLastLayer, protocol.m_oHundredsTowersDetail);
            }

            nResultCode = protocol.m_eResult;
            if (nResultCode == ECliRetCode.ECRC_TOWERS_REACH_TOP)
            { 
                hundredsTowersInfo.m_bAlreadyTop = true;
            }
            
        }

        /// <summary>
        /// Buff slots 0, 1 and 2 cost 3, 6 and 9 stars, and any index of 3 or more is invalid.
        /// Example: with 5 stars, slot 0 succeeds and slot 1 returns ECRC_TOWERS_NOT_ENOUGH_STARS.
        /// </summary>
        public ECliRetCode CanBuyTowersBuff(ushort wIndex)
        {
            if (wIndex >= 3)
            {
                return ECliRetCode.ECRC_TOWERS_INVALID_BUFF_INDEX;
            }
            uint dwCostStars = 0;
            switch (wIndex)
            {
                case 0:
                    dwCostStars = 3;
                    break;
                case 1:
                    dwCostStars = 6;
                    break;
                case 2:
                    dwCostStars = 9;
                    break;
                default:
                    break;
            }
            if (hundredsTowersInfo.m_dwTotalStars < dwCostStars)
            {
                return ECliRetCode.ECRC_TOWERS_NOT_ENOUGH_STARS; 
            } 
            return ECliRetCode.ECRC_SUCCESS;
           
        }

        /// <summary>
        /// ECRC_SUCCESS here means only that the request was sent. Stars and buffs change later in
        /// OnBuyTowersBuffSuccess.
        /// </summary>
        public ECliRetCode BuyTowersBuff(ushort wIndex)
        {
            // 如果条件不符合直接返回
            ECliRetCode ret = CanBuyTowersBuff(wIndex);
            if (ret != ECliRetCode.ECRC_SUCCESS)
            {
                return ret;
            }

            // 向scene请求
            PtcC2GReq_BuyAttrForTowers protocol = (PtcC2GReq_BuyAttrForTowers)core.GetSendProtocolTemplate(PtcC2GReq_BuyAttrForTowers.PROTOCOL_TYPE);
            protocol.m_wIndex = wIndex;
            if (core.SendProtocol(protocol) == false)
            {
                return ECliRetCode.ECRC_FAIL;
            }
            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// Deducts the spent stars. If a buff of the same attribute type already exists, the bought
        /// value is added to the first match; otherwise the bought buff is appended as a new entry.
        /// </summary>
        public void OnBuyTowersBuffSuccess(uint dwChangedStars, TowersBuffValueInfo buffValueInfo)
        {
            hundredsTowersInfo.m_dwTotalStars -= dwChangedStars;
            bool existBuff = false;

            foreach (TowersBuffValueInfo info in hundredsTowersInfo.m_oBuffList)
            {
                if (info.m_etype == buffValueInfo.m_etype)
                {
                    info.m_nvalue = info.m_nvalue + buffValueInfo.m_nvalue;
                    existBuff = true;
                    break;
                }
            }

            if (existBuff == false)
            {
                hundredsTowersInfo.m_oBuffList.Add(buffValueInfo);
            }
        }

        /// <summary>
        /// Uses the opened-box count as the box level. This matches the highest opened level only
        /// because UpdateStarBoxInfo always appends count+1. Example: with two boxes opened, this
        /// returns config 2 and GetFirstNotOpenedBoxCfg returns config 3.
        /// </summary>
        public TowersStarsPrizeCfg GetOpenedBoxCfg()
        {
            ushort boxLevel = (ushort)hundredsTowersInfo.m_oStarBoxInfo.Count;
            return core.TableMgr.TowersStarsPrizeTable.GetTowersStarsPrizeCfg(boxLevel);
        }

        public TowersStarsPrizeCfg GetFirstNotOpenedBoxCfg()
        {
            ushort boxLevel = (ushort)(hundredsTowersInfo.m_oStarBoxInfo.Count + 1);
            return core.TableMgr.TowersStarsPrizeTable.GetTowersStarsPrizeCfg(boxLevel); 
        }

        /// <summary>
        /// A box can be opened only if its config exists, the account-wide stars reach its cost,
        /// and that level is not already recorded as opened.
        /// </summary>
        public bool CanOpenStarsBox(ushort wBoxLevel)
        {
            TowersStarsPrizeCfg cfg = core.TableMgr.TowersStarsPrizeTable.GetTowersStarsPrizeCfg(wBoxLevel);
            if (cfg == null)
            {
                return false;
            }
            uint totalstars = core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwHundredsTowersStars;
            
            if (totalstars < cfg.m_dwStarsCount)
            {
                return false;
            }
            if (hundredsTowersInfo.m_oStarBoxInfo.Contains(wBoxLevel))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the same local checks before sending. The opened box is recorded later through
        /// UpdateStarBoxInfo.
        /// </summary>
        public bool OpenStarsBox(ushort wBoxLevel)
        {
            if (!CanOpenStarsBox(wBoxLevel))
            {
                return false;
            }

            PtcC2GReq_OpenTowersStarBox req = (PtcC2GReq_OpenTowersStarBox)core.GetSendProtocolTemplate(PtcC2GReq_OpenTowersStarBox.PROTOCOL_TYPE);
            req.m_wBoxLevel = wBoxLevel;
            return core.SendProtocol(req);
        }

        /// <summary>
        /// Starts a new day with one attempt, layer 1, no resets, buffs or stars, and no purchase.
        /// The saved rewards inside the record are cleared, but this object's m_dwMoney,
        /// m_dwYuanbao and m_oItems keep their values until the next reward reply.
        /// </summary>
        public void UpdateTowersInfoDayPass()
        {
            hundredsTowersInfo.m_bUsedToTheTop = false;
            hundredsTowersInfo.m_dwLeftCount = 1;
            hundredsTowersInfo.m_dwResetCount = 0;
            hundredsTowersInfo.m_dwCurrentLayer = 1;
            hundredsTowersInfo.m_wCurrentNpcID = 0;
            hundredsTowersInfo.m_oBuffList.Clear();
            hundredsTowersInfo.m_oRandomBuffList.Clear();
            hundredsTowersInfo.m_dwTotalStars = 0;
            hundredsTowersInfo.m_dwCurrentTotalStars = 0;
            hundredsTowersInfo.m_bAlreadyBuy = false;
            
            //清理备份的数据
            hundredsTowersInfo.m_dwTempMoney = 0;
            hundredsTowersInfo.m_dwTempYuanbao = 0;
            hundredsTowersInfo.m_oTempItems.Clear();
        }

        /// <summary>
        /// Returns 0 when no config exists for the level.
        /// </summary>
        public uint GetStarsByBoxLevel(ushort boxLevel)
        {
            uint result = 0;
            TowersStarsPrizeCfg cfg = core.TableMgr.TowersStarsPrizeTable.GetTowersStarsPrizeCfg(boxLevel);
            if (cfg == null)
            {
                return result;
            }
            return cfg.m_dwStarsCount;
        }

        /// <summary>
        /// Appends the next sequential level rather than a level taken from a reply, which keeps
        /// the recorded levels as 1..n.
        /// </summary>
        public void UpdateStarBoxInfo()
        {
            hundredsTowersInfo.m_oStarBoxInfo.Add((ushort)(hundredsTowersInfo.m_oStarBoxInfo.Count+1));
        }

        public ushort GetCurrentMaxBoxLevel()
        { 
            return (ushort)hundredsTowersInfo.m_oStarBoxInfo.Count;
        }

        /// <summary>
        /// Only heroes get tower buffs. Units whose attribute component is DerivedAttributes or
        /// CopyDerivedAttributes are skipped, as is a unit with no attribute component. Each buff
        /// value is then added to the attribute it targets.
        /// </summary>
        public void AddTowersRelatedAttr(CUnit unit)
        {
            if (unit.UnitType != EUnitType.EUT_HERO)
            {
                return;
            }

            core.unit.IAttributes p = unit.GetComponent(global::core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
            if (p is core.unit.DerivedAttributes || p is core.unit.CopyDerivedAttributes)
                return;
            if (p != null)
            {
                int size = hundredsTowersInfo.m_oBuffList.Count;
                for (int i = 0; i < size;i++)
                {
                    TowersBuffValueInfo info = hundredsTowersInfo.m_oBuffList[i];
                    EAttribute attr = info.m_etype;
                    // A main-attribute buff on HP, max HP, physical or magical attack, or physical
                    // or magical defence goes to the matching percent attribute. Example: a main
                    // ATTR_HP buff of 10 adds 10 to ATTR_MAX_HP_PERCENT. Any other main type is
                    // added unchanged.
                    if (info.m_bIsMainAttr)
                    {
                        switch (attr)
                        {
                            case EAttribute.ATTR_MAX_HP:
                            case EAttribute.ATTR_HP:
                                attr = EAttribute.ATTR_MAX_HP_PERCENT;
                                break;
                            case EAttribute.ATTR_PHYSICS_ATTACK:
                                attr = EAttribute.ATTR_PHYSICS_ATTACK_PERCENT;
                                break;
                            case EAttribute.ATTR_PHYSICS_DEFENCE:
                                attr = EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT;
                                break;
                            case EAttribute.ATTR_MAGICAL_ATTACK:
                                attr = EAttribute.ATTR_MAGICAL_ATTACK_PERCENT;
                                break;
                            case EAttribute.ATTR_MAGICAL_DEFENCE:
                                attr = EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT;
                                break;
                            default:
                                break;
                        }
                        p[attr] = p[attr] + info.m_nvalue;
                    }
                    else
                    { 
                        p[attr] = p[attr] + info.m_nvalue;
                    }
                }
            }
        }

        public bool GetCurrentTowersRank()
        {
            PtcC2MReq_GetCurrentTowersRank req = (PtcC2MReq_GetCurrentTowersRank)core.GetSendProtocolTemplate(PtcC2MReq_GetCurrentTowersRank.PROTOCOL_TYPE);
            return core.SendProtocol(req);
        }

        /// <summary>
        /// Checks the box configs in ascending level order and returns true at the first box
        /// CanOpenStarsBox allows.
        /// </summary>
        public bool CanOpenSomeStarsBox()
        {
            SortedDictionary<ushort, TowersStarsPrizeCfg> cfgs = core.TableMgr.TowersStarsPrizeTable.GetAllTowersStarsPrizeCfg();
            foreach (KeyValuePair<ushort, TowersStarsPrizeCfg> kv in cfgs)
            {
                if (CanOpenStarsBox(kv.Key))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the extra reset once the new VIP level reaches the threshold, unless it was already
        /// added.
        /// </summary>
        public void OnVipChange(byte btVipLevel)
        {
            if (!bAddedOne && btVipLevel >= core.TableMgr.GlobalTable.GetGlobalCfg((ushort)1).m_btExtraTowersResetVipLevel)
            {
                m_dwResetLimit++;
                bAddedOne = true;
            }
        }
        

        public bool JumpTower()
        {
            PtcC2GReq_JumpTower req = (PtcC2GReq_JumpTower)core.GetSendProtocolTemplate(PtcC2GReq_JumpTower.PROTOCOL_TYPE);
            return core.SendProtocol(req);
        }

        /// <summary>
        /// Sums the fighting grade of every hero when there are at most heroCount of them.
        /// Otherwise it sorts descending and sums the first four. Example: grades 50, 80, 30, 70
        /// and 60 give 80+70+60+50=260.
        /// </summary>
        private int GetMaxFightingGrade(int heroCount)
        {
            List<int> fightingGradeList = new List<int>();
            foreach (KeyValuePair<uint, HeroInfo> kv in core.Account.AccountInfo.m_oAccountSummary.m_oHeroList)
            {
                int fightingGrade = core.Account.HeroDevelop.GetHeroFightingGrade(kv.Value);
                fightingGradeList.Add(fightingGrade);
            }
            int result = 0;
            if (fightingGradeList.Count <= heroCount)
            {
                foreach (int fightingGrade in fightingGradeList)
                {
                    result += fightingGrade;
                }
                return result;
            }
            fightingGradeList.Sort((int lhs, int rhs) =>
            {
                if (lhs > rhs)
                {
                    return -1;
                }
                else if (lhs < rhs)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            });
            for (int i = 0; i < 4; i++)
            {
                result += fightingGradeList[i];
            }

            return result;
        }

        /// <summary>
        /// Tests the last map of the current layer (npc 2, difficulty 3). Example: layer 4 with
        /// base 20000 gives 20000+27+6+2=20035. The button shows when the best four heroes' grade
        /// total reaches that map's recommended power.
        /// </summary>
        public bool CanShowJumpBtn()
        {
            ushort mapID = (ushort)ToMapID(2, 3, hundredsTowersInfo.m_dwCurrentLayer);
            MapCfg cfg = core.MapTableMgr.GetMap(mapID);
            if (cfg == null)
            {
                return false;
            }
            if (cfg.MapType != EMapType.EMT_HUNDREDS_TOWERS && cfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                return false;
            }

            int gradeCount = GetMaxFightingGrade(4);
            if ((uint)gradeCount >= cfg.m_dwRecommendPower)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool WinOneTowerLayer()
        {
            PtcC2GReq_WinOneTowerLayer req = (PtcC2GReq_WinOneTowerLayer)core.GetSendProtocolTemplate(PtcC2GReq_WinOneTowerLayer.PROTOCOL_TYPE);
            return core.SendProtocol(req);
        }

        public bool SaoDangTower()
        {
            PtcC2GReq_SaoDangTower req = (PtcC2GReq_SaoDangTower)core.GetSendProtocolTemplate(PtcC2GReq_SaoDangTower.PROTOCOL_TYPE);
            return core.SendProtocol(req);
        }

        /// <summary>
        /// Records the layer's box as received and marks it as the one to open next.
        /// </summary>
        public void UpdateLayerBoxInfo(uint dwLayer)
        {
            hundredsTowersInfo.m_oLayerBoxInfo.Add(dwLayer);
            NeedOpenBoxLayer = dwLayer;
        }

        /// <summary>
        /// Applies the win-layer reply. Stars for buying are added to the existing total instead of
        /// replaced, and the reply's buff list becomes both the random buff choices and this
        /// object's saved buff list.
        /// </summary>
        public void OnWinOnewTowerLayerSuccess(PtcG2CAck_WinOneTowerLayer protocol)
        {
            hundredsTowersInfo.m_dwCurrentLayer = protocol.m_dwCurrentLayer;
            hundredsTowersInfo.m_wCurrentNpcID = protocol.m_wCurrentNpcID;
            hundredsTowersInfo.m_oRandomBuffList = protocol.m_oBuffList;
            hundredsTowersInfo.m_dwTotalStars += protocol.m_wAddedStars;
            hundredsTowersInfo.m_dwCurrentTotalStars = protocol.m_dwCurrentTotalStars;
            if (protocol.m_eResult == ECliRetCode.ECRC_TOWERS_REACH_TOP)
            {
                hundredsTowersInfo.m_bAlreadyTop = true;
            }

            //备份数据
            this.m_oBuffList = protocol.m_oBuffList;
            this.m_dwMoney = protocol.m_dwMoney;
            this.m_dwYuanbao = protocol.m_dwYuanbao;
            this.m_oItems = protocol.m_oItems;

        }

        /// <summary>
        /// Applies the SaoDang reply. Buffs, stars for buying, attempts and the purchase flag are
        /// cleared, and the run star total comes from the reply.
        /// </summary>
        public void OnSaoDangTowerSuccess(PtcG2CAck_SaoDangTower protocol)
        {
            hundredsTowersInfo.m_dwCurrentLayer = protocol.m_dwCurrentLayer;
            hundredsTowersInfo.m_wCurrentNpcID = protocol.m_wCurrentNpcID;
            hundredsTowersInfo.m_oBuffList.Clear();
            hundredsTowersInfo.m_dwTotalStars = 0;
            hundredsTowersInfo.m_bAlreadyBuy = false;
            hundredsTowersInfo.m_dwLeftCount = 0;
            // Overrides the layer just taken from the reply. With attempts also at 0,
            // CanStartHundredsTowers refuses new runs until a reset or day pass.
            hundredsTowersInfo.m_dwCurrentLayer = 0;

            hundredsTowersInfo.m_dwCurrentTotalStars = protocol.m_dwCurrentTotalStars;
            
            //备份数据
            this.m_dwMoney = protocol.m_dwMoney;
            this.m_dwYuanbao = protocol.m_dwYuanbao;
            this.m_oItems = protocol.m_oItems;

        }

        /// <summary>
        /// True once UpdateLayerBoxInfo has recorded this layer.
        /// </summary>
        public bool SpecialLayerBoxGot(uint layer)
        {
            return hundredsTowersInfo.m_oLayerBoxInfo.Contains(layer);
        }
    }
}

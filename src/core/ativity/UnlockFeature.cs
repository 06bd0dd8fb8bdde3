/*
 * Works out which configured features are unlocked and whether their unlock rewards were claimed.
 * IsFeatureUnlock evaluates one config by its unlock type, IsRewardGiven checks the account's
 * given-id set, and the other methods combine the two. RefreshUnlockFeatureDate sorts every config
 * into three cached lists. The getters, CanNotice and IsUnlockAll read these lists, so they
 * reflect the state at the last refresh.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace core.ativity
{
    public sealed class UnlockFeature
    {
        private GameCore.CCore core;

        private int mAllFeatureNumber;
        private List<UnlockFeatureCfg> mUnlockedFeatureList = new List<UnlockFeatureCfg>();
        private List<UnlockFeatureCfg> mLockedFeatureList = new List<UnlockFeatureCfg>();
        private List<UnlockFeatureCfg> mUnlockedRewardFeatureList = new List<UnlockFeatureCfg>();

        public UnlockFeature(GameCore.CCore core)
        {
            this.core = core;
        }

        // 功能是否已解锁
        public bool IsFeatureUnlock(uint id)
        {
            bool isFeatureUnlock = false;
            UnlockFeatureCfg cfg = core.TableMgr.UnlockFeatureTable.GetUnlockFeatureCfg(id);
            if (cfg != null)
            {
                // Each type reads its own params: Level uses m_nParam1 as the minimum level,
                // Chapter passes m_nParam1 and m_nParam2, and Campaign turns all three into a map
                // id. A missing config or an unlisted type leaves the result false.
                switch (cfg.m_eUnlockType)
                {
                case EUnlockFeatureType.Feature:
                    isFeatureUnlock = core.Account.IsFeatureOpened(cfg.m_eFeatureType).isOpened;
                    break;
                case EUnlockFeatureType.Level:
                    isFeatureUnlock = core.Account.GetLevel() >= cfg.m_nParam1;
                    break;
                case EUnlockFeatureType.Chapter:
                    isFeatureUnlock = core.GetCampaign().ChapterHasAccomplished(cfg.m_nParam1, cfg.m_nParam2);
                    break;
                case EUnlockFeatureType.Campaign:
                    UInt16 wMapID = core.ChapterMgr.GetMapID(cfg.m_nParam1, cfg.m_nParam2, cfg.m_nParam3);
                    CampaignMissionStatus campaign = core.GetCampaign().GetCampaignMissionStatus(wMapID);
                    // A map with no mission status counts as locked.
                    if (campaign != null)
                    {
                        isFeatureUnlock = campaign.m_btAccomplished > 0;
                    }
                    break;
                }
            }

            return isFeatureUnlock;
        }

        // 功能是否已领取奖励
        public bool IsRewardGiven(uint id)
        {
            return core.Account.AccountInfo.m_oAccountMainData.m_oUnlockFeature.m_oGivenIDs.Contains(id);
        }

        // 领取奖励
        public bool GetReward(uint id)
        {
            // Issues the RPC only for an unlocked, unclaimed feature and returns the call result.
            // It does not add id to the given set.
            if (!IsFeatureUnlock(id) || IsRewardGiven(id))
            {
                return false; // 功能未解锁或者已领取
            }

            GetUnlockFeatureRewardsArg arg = new GetUnlockFeatureRewardsArg();
            arg.m_dwID = id;

            return core.CallRpc((UInt16)RSFunctionID.EFunctionGetUnlockFeatureRewards, arg);
        }

        public bool CanGetAnyReward()
        {
            SortedDictionary<uint, UnlockFeatureCfg> list = core.TableMgr.UnlockFeatureTable.GetAllUnlockFeatureCfg();
            if (list != null)
            {
                foreach (KeyValuePair<uint, UnlockFeatureCfg> pair in list)
                {
                    if (IsFeatureUnlock(pair.Key) && !IsRewardGiven(pair.Key))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        // 刷新UnlockFeature数据
        public void RefreshUnlockFeatureDate()
        {
            // The three lists are cleared and refilled in place, so a list returned earlier by a
            // getter shows the new contents.
            mUnlockedFeatureList.Clear();
            mUnlockedRewardFeatureList.Clear();
            mLockedFeatureList.Clear();

            SortedDictionary<uint, UnlockFeatureCfg> list = core.TableMgr.UnlockFeatureTable.GetAllUnlockFeatureCfg();
            mAllFeatureNumber = list.Count;
            // Each config goes into exactly one list: unlocked and claimed, unlocked and
            // unclaimed, or locked. The three counts add up to mAllFeatureNumber.
            foreach (KeyValuePair<uint, UnlockFeatureCfg> pair in list)
            {
                if (IsFeatureUnlock(pair.Key))
                {
                    if (IsRewardGiven(pair.Key))
                    {
                        mUnlockedFeatureList.Add(pair.Value);
                    }
                    else
                    {
                        mUnlockedRewardFeatureList.Add(pair.Value);
                    }
                }
                else
                {
                    mLockedFeatureList.Add(pair.Value);
                }
            }
        }

        public List<UnlockFeatureCfg> GetUnlockedFeatureList()
        {
            return mUnlockedFeatureList;
        }

        public List<UnlockFeatureCfg> GetUnlockedRewardFeatureList()
        {
            return mUnlockedRewardFeatureList;
        }

        public List<UnlockFeatureCfg> GetLockedFeatureList()
        {
            return mLockedFeatureList;
        }

        /// <summary>
        /// Refreshes first, so the lists are current afterwards. Returns true when any unlocked
        /// feature still has an unclaimed reward.
        /// </summary>
        public bool CanNotice()
        {
            RefreshUnlockFeatureDate();
            return mUnlockedRewardFeatureList.Count > 0;
        }

        /// <summary>
        /// Compares the claimed count with the total from the last refresh. Before any refresh both
        /// are 0, so it returns true.
        /// </summary>
        public bool IsUnlockAll()
        {
            return mUnlockedFeatureList.Count == mAllFeatureNumber;
        }
    }
}

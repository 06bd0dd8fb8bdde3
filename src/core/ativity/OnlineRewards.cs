/*
 * Tracks timed online rewards: each day has a list of rewards claimed in index order, and each
 * reward needs a number of online minutes. An OnlineRewardsTimer attached to the process manager
 * counts online time from the stored seconds and reports it every whole minute. OnlineRewards
 * reads the timer and copies its value into the account's reward info. After a claim or a new day
 * it resets both the info and the timer.
 */
using System;
using process = core.process;

namespace core.ativity
{
    public sealed class OnlineRewards
    {
        private const UInt16 DefaultDay = 0; // 作为查询奖励的默认key

        private GameCore.CCore core;
        private OnlineRewardsTimer timer;

        public OnlineRewards(GameCore.CCore core)
        {
            this.core = core;
            timer = new OnlineRewardsTimer(core, _GetAccountOnlineRewardsInfo().m_dwLastOnlineSecond);
            this.core.ProcessManager.Attach(timer);
        }


        /// <summary>
        /// Looks up the day's reward list and falls back to the DefaultDay list when the day has
        /// none. An index past the end of the list returns null, which means no reward is left.
        /// </summary>
        private OnlineRewardsCfg _GetOnlineRewardsAt(UInt16 day, UInt16 index)
        {
            OnlineRewardsMap map = core.TableMgr.OnlineRewardsTable.GetOnlineRewardsMap(day);
            if (map == null)
            {
                // 尝试使用默认奖励
                map = core.TableMgr.OnlineRewardsTable.GetOnlineRewardsMap(DefaultDay);
            }

            if (map != null && map.m_oOnlineRewardsCfg != null && map.m_oOnlineRewardsCfg.Count > index)
            {
                return map.m_oOnlineRewardsCfg[index];
            }

            return null;
        }

        public OnlineRewardsCfg QueryCurrentRewards()
        {
            var info = _GetAccountOnlineRewardsInfo();
            return _GetOnlineRewardsAt(info.m_wOnlineDayCount, info.m_wLastReceivedIndex);
        }


        public OnlineRewardsCfg QueryNextRewards()
        {
            var info = _GetAccountOnlineRewardsInfo();
            return _GetOnlineRewardsAt(info.m_wOnlineDayCount, (UInt16) (info.m_wLastReceivedIndex + 1));
        }


        /// <summary>
        /// Claims only when a current reward exists and its countdown is 0. The timer is synced
        /// first, so the latest online seconds are sent before the RPC. On success the index
        /// advances and both the local and the timer seconds restart at 0.
        /// </summary>
        public bool GetRewards()
        {
            if (QueryCurrentRewards() != null && CurrentRewardsCountDownInSecond() == 0)
            {
                // 立即同步在线时长
                timer.Sync();

                // 执行rpc请求
                GetOnlineRewardsArg arg = new GetOnlineRewardsArg();
                if (core.CallRpc((UInt16)RSFunctionID.EFunctionGetOnlineRewards, arg))
                {
                    var info = _GetAccountOnlineRewardsInfo();
                    info.m_wLastReceivedIndex++;
                    info.m_dwLastOnlineSecond = 0;
                    timer.ElapsedSeconds = info.m_dwLastOnlineSecond;
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Also stores the timer's seconds into the account info as a side effect. The remaining
        /// time is the reward's minutes in seconds minus the elapsed seconds: 5 minutes with 120 s
        /// elapsed leaves 180. With no reward, or once enough time has passed, it returns 0.
        /// </summary>
        public UInt32 CurrentRewardsCountDownInSecond()
        {
            var info = _GetAccountOnlineRewardsInfo();
            info.m_dwLastOnlineSecond = timer.ElapsedSeconds;
            var curCfg = QueryCurrentRewards();
            if (curCfg != null && info != null && curCfg.m_wMinute*60 > info.m_dwLastOnlineSecond)
                return (UInt32)(curCfg.m_wMinute*60 - info.m_dwLastOnlineSecond);
            return 0;
        }

        /// <summary>
        /// Builds a drop with the gold, the yuanbao and exactly one item entry. Both random bounds
        /// get m_wItemCount, so the item count is fixed.
        /// </summary>
        public DropConf ConvertOnlineRewardToDropConfig(OnlineRewardsCfg cfg)
        {
            DropConf drop = new DropConf();
            drop.m_nGold = (int)cfg.m_dwGold;
            drop.m_wYuanBao = (UInt16) cfg.m_dwYuanBao;

            DropItemConf dropItem = new DropItemConf();
            dropItem.m_dwItemID = cfg.m_dwItemID;
            dropItem.m_wItemNumRand1 = dropItem.m_wItemNumRand2 = cfg.m_wItemCount;

            drop.m_oVecDropsItem.Add(dropItem);

            return drop;
        }


        private OnlineRewardsInfo _GetAccountOnlineRewardsInfo()
        {
            return core.Account.AccountInfo.m_oAccountMainData.m_oOnlineRewards;
        }


        /// <summary>
        /// Moves on to the next day's list from index 0 and restarts the online seconds in both the
        /// account info and the timer.
        /// </summary>
        public void OnDayPassed()
        {
            var info = _GetAccountOnlineRewardsInfo();
            info.m_wOnlineDayCount++;
            info.m_wLastReceivedIndex = 0;
            info.m_dwLastOnlineSecond = 0;
            timer.ElapsedSeconds = info.m_dwLastOnlineSecond;
        }

        public void SyncOnlineTime()
        {
            if (timer != null)
                timer.Sync();
        }
    }


    public class OnlineRewardsTimer : process.Process
    {
        private GameCore.CCore core;
        /// <summary>
        /// Elapsed milliseconds; whole seconds are derived from this value by integer division.
        /// </summary>
        private uint ms; // 用毫秒计时，但每分钟同步一次

        public OnlineRewardsTimer(GameCore.CCore core, uint initSecond)
        {
            this.core = core;
            ElapsedSeconds = initSecond;
        }

        /// <summary>
        /// 经过的时间（秒）
        /// </summary>
        public uint ElapsedSeconds
        {
            get
            {
                return ms/1000;
            }
            set
            {
                // Setting whole seconds drops any sub-second remainder.
                ms = value*1000;
            }
        }

        public override void Update(uint elapsedMS)
        {
            uint oldSeconds = ElapsedSeconds;
            ms += elapsedMS;
            uint newSeconds = ElapsedSeconds;
            // Syncs when the whole-second count rises to a multiple of 60: 59900 ms plus 200 ms
            // moves from 59 s to 60 s and syncs. An update that jumps past the exact multiple,
            // such as from 59 s to 61 s, sends nothing that minute.
            if (newSeconds > oldSeconds && newSeconds % 60 == 0)
            {
                Sync();
            }
        }

        /// <summary>
        /// Sends the current whole seconds; the SendProtocol result is not checked.
        /// </summary>
        public void Sync()
        {
            PtcC2GNtf_UpdateOnlineRewardsTime ptc = new PtcC2GNtf_UpdateOnlineRewardsTime();
            ptc.m_dwSeconds = ElapsedSeconds;
            core.SendProtocol(ptc);
        }
    }
}

/*
 * Decides whether level-gated goods can be bought and how long their purchase window stays open.
 * Each check reads the goods table from core.TableMgr and the player's level and level-up times
 * from the account. It also reads the bought-level set, which changes only when a LevelGoodsBought
 * message reaches the handler registered in the constructor.
 */
using core.message;

namespace core.ativity
{
    public sealed class LevelGoods
    {
        private GameCore.CCore core;

        public LevelGoods(GameCore.CCore core)
        {
            this.core = core;
            // The bought-level set is updated only when the server's bought message arrives; the
            // handler goes first so the set is current when the other handlers run.
            core.MessageDispatcher.InsertHandler(MessageType.LevelGoodsBought, Buy, 0);
        }

        public enum ErrorCode
        {
            LevelTooLow, // 等级不够
            NoSuchReward, // 不存在此奖励
            HasBought, // 已经购买过了
            Expired, // 购买超时
            OK
        }

        /// <summary>
        /// Runs the checks in the order level, config, already bought and time limit, and returns
        /// the first failure. A limit of 0 minutes means there is no deadline.
        /// </summary>
        public ErrorCode CanBuy(ushort level)
        {
            // 等级不够
            if (core.Account.GetLevel() < level)
                return ErrorCode.LevelTooLow;

            // 奖励配置是否存在
            LevelGoodsCfg cfg = core.TableMgr.LevelGoodsTable.GetLevelGoodsCfg(level);
            if (cfg == null)
                return ErrorCode.NoSuchReward;

            // 检查是否已经购买
            if (core.Account.AccountInfo.m_oAccountSummary.m_oLevelGoods.m_oBoughtLevels.Contains(level))
                return ErrorCode.HasBought;

            // 检查是否已经过了限购时间
            if (cfg.m_dwLimitedMinutes > 0)
            {
                uint levelTime = 0;
                // Entry level-1 holds the second at which that level was reached. A shorter list
                // leaves levelTime at 0, so any positive limit ends in Expired.
                if (core.Account.AccountInfo.m_oAccountSummary.m_oLevelupTime.Count >= level)
                    levelTime = core.Account.AccountInfo.m_oAccountSummary.m_oLevelupTime[level - 1];
                // For example, a level reached at 1000 with a 30-minute limit (1800 s) can still
                // be bought at 2500, since 1500 s have passed. At 2800 it reports Expired.
                if (OBBENOR.CSecTime.GetCurTime().GetTimeSec() - levelTime >= (cfg.m_dwLimitedMinutes*60))
                    return ErrorCode.Expired;
            }

            return ErrorCode.OK;
        }

        public bool CanBuyAny()
        {
            var config = core.TableMgr.LevelGoodsTable.GetAllLevelGoodsCfg();
            if (config == null)
                return false;

            foreach (var cfg in config)
            {
                if (CanBuy(cfg.Value.m_wLevel) == ErrorCode.OK)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True when any configured level lies in (dwOldLevel, currentLevel]. Going from 9 to 12
        /// counts goods at 10 or at 12 but not at 9.
        /// </summary>
        public bool HasNewLevelGoods(int dwOldLevel, int currentLevel)
        {
            var config = core.TableMgr.LevelGoodsTable.GetAllLevelGoodsCfg();
            if (config == null)
                return false;

            foreach (var cfg in config)
            {
                if (dwOldLevel < cfg.Value.m_wLevel &&
                    cfg.Value.m_wLevel <= currentLevel)
                    return true;
            }

            return false;
        }

        public uint GetRemainSecond(ushort level)
        {
            return GetRemainSecond(core.TableMgr.LevelGoodsTable.GetLevelGoodsCfg(level));
        }

        /// <summary>
        /// The deadline is the level-up second plus the limit in seconds: a level reached at 1000
        /// with 30 minutes gives 2800, so at 2500 this returns 300. A missing config, a missing
        /// level-up time or a passed deadline gives 0, as does a limit of 0.
        /// </summary>
        private uint GetRemainSecond(LevelGoodsCfg config)
        {
            if (config == null)
                return 0;

            int index = config.m_wLevel - 1;
            if (index >= core.Account.AccountInfo.m_oAccountSummary.m_oLevelupTime.Count)
                return 0;

            uint deadline = core.Account.AccountInfo.m_oAccountSummary.m_oLevelupTime[index] + config.m_dwLimitedMinutes*60;
            uint now = OBBENOR.CSecTime.GetCurTime().GetTimeSec();
            return deadline > now ? (deadline - now) : 0;
        }


        /// <summary>
        /// Returns the last entry whose level the player has reached and stops at the first entry
        /// above it: entries 10, 20, 30 with level 25 give 20. This is the highest reachable entry
        /// only if the table enumerates in ascending level order. It checks neither purchase nor
        /// expiry.
        /// </summary>
        public LevelGoodsCfg GetLatestCanBuyConfig()
        {
            var config = core.TableMgr.LevelGoodsTable.GetAllLevelGoodsCfg();
            if (config == null)
                return null;

            var level = core.Account.GetLevel();
            LevelGoodsCfg lastCfg = null;
            foreach (var cfg in config)
            {
                if (level >= cfg.Value.m_wLevel)
                    lastCfg = cfg.Value;
                else
                    return lastCfg;
            }
            return lastCfg;
        }


        public uint GetLongestRemainSecond()
        {
            return GetRemainSecond(GetLatestCanBuyConfig());
        }

        /// <summary>
        /// Only a LevelGoodsBoughtMessage adds its level to the bought set that CanBuy checks;
        /// other message types are ignored.
        /// </summary>
        private void Buy(core.message.Message msg)
        {
            if (msg is LevelGoodsBoughtMessage)
            {
                var message = msg as LevelGoodsBoughtMessage;
                core.Account.AccountInfo.m_oAccountSummary.m_oLevelGoods.m_oBoughtLevels.Add(message.Level);
            }
        }
    }
}

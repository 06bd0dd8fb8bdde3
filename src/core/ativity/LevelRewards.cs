/*
 * Checks and requests purchases of level rewards. CanBuy combines the level, table, bought-set and
 * yuanbao checks, and both the aggregate queries and Buy go through it. Buy only issues the RPC
 * and does not change the bought set itself.
 */
using System;

namespace core.ativity
{
    public sealed class LevelRewards
    {
        public enum ErrorCode
        {
            LevelTooLow, // 等级不够
            NoSuchReward, // 不存在此奖励
            HasBought, // 已经购买过了
            NoEnoughYuanBao, // 元宝不够
            OK
        }

        private GameCore.CCore core;

        public LevelRewards(GameCore.CCore core)
        {
            this.core = core;
        }


        /// <summary>
        /// Returns the first failing check in the order level, config, already bought, then yuanbao
        /// of at least m_dwPrice. For example, a price of 100 with 99 yuanbao gives
        /// NoEnoughYuanBao.
        /// </summary>
        public ErrorCode CanBuy(UInt16 level)
        {
            // 等级不够
            if (core.Account.GetLevel() < level)
                return ErrorCode.LevelTooLow;

            // 奖励配置是否存在
            LevelRewardsCfg cfg = core.TableMgr.LevelRewardsTable.GetLevelRewardsCfg(level);
            if (cfg == null)
                return ErrorCode.NoSuchReward;

            // 检查是否已经购买
            if (core.Account.AccountInfo.m_oAccountMainData.m_oLevelRewards.m_oBoughtLevels.Contains(level))
                return ErrorCode.HasBought;

            // 元宝够不够
            if (core.Account.GetYuanBao() < cfg.m_dwPrice)
                return ErrorCode.NoEnoughYuanBao;

            return ErrorCode.OK;
        }

        public bool CanBuyAny()
        {
            var config = core.TableMgr.LevelRewardsTable.GetAllLevelRewardsCfg();
            foreach (var cfg in config)
            {
                if (CanBuy(cfg.Value.m_wLevel) == ErrorCode.OK)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True only if every entry reports HasBought. An entry above the player's level reports
        /// LevelTooLow first, and an empty table gives true.
        /// </summary>
        public bool HasBoughtAll()
        {
            var config = core.TableMgr.LevelRewardsTable.GetAllLevelRewardsCfg();
            foreach (var cfg in config)
            {
                if (CanBuy(cfg.Value.m_wLevel) != ErrorCode.HasBought)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the CallRpc result, or false without any call when CanBuy fails.
        /// </summary>
        public bool Buy(UInt16 level)
        {
            if (CanBuy(level) != ErrorCode.OK)
                return false;

            BuyLevelRewardArg arg = new BuyLevelRewardArg();
            arg.m_wLevel = level;

            if (core.CallRpc((ushort) RSFunctionID.EFunctionBuyLevelReward, arg))
                return true;

            return false;
        }
    }
}

/*
 * Defines the message types that carry the results of account requests and server notices. Each
 * one passes its own MessageType tag to the Message base constructor and keeps the values it was
 * built with in properties that only the class itself can set, so they stay fixed after
 * construction. HeroChangeMessage.ChainConf is the one exception: any code can set it.
 */
using core.message;

namespace GameCore
{
    /// <summary>
    /// 购买体力结果
    /// </summary>
    public class BuyTiLiResultMessage : Message
    {
        /// <summary>
        /// The result code is the only data this message holds. Whether the buy worked is read from
        /// ErrCode, since no other field carries it.
        /// </summary>
        public BuyTiLiResultMessage(ECliRetCode eErrCode)
            : base(MessageType.BuyTiLiResult)
        {
            ErrCode = eErrCode;
        }

        public ECliRetCode ErrCode { get; private set; }
    }

    /// <summary>
    /// 换人消息: the hero leaving the field, the one coming in, and whether the player asked for
    /// it. ChainConf is set when the change comes from a hero chain.
    /// </summary>
    public class HeroChangeMessage : Message
    {
        public HeroChangeMessage(uint dwOldHeroID, uint dwNewHeroID, bool bIsPlayer)
            : base(MessageType.HeroChange)
        {
            OldHeroID = dwOldHeroID;
            NewHeroID = dwNewHeroID;
            IsPlayer = bIsPlayer;
            // The constructor takes no chain and stores null here. Code that builds a change
            // coming from a hero chain has to set ChainConf afterwards. A handler can treat null
            // as an ordinary change.
            ChainConf = null;
        }

        public uint OldHeroID { get; private set; }
        public uint NewHeroID { get; private set; }
        public bool IsPlayer { get; private set; }
        /// <summary>
        /// Unlike the other properties in these messages, this setter is public, because ChainConf
        /// is filled in after construction.
        /// </summary>
        public HeroChainConf ChainConf { get; set; }
    }

    /// <summary>
    /// 服务器通知的错误码, with the text the server sent along (may be empty).
    /// </summary>
    public class PrintErrCodeMessage : Message
    {
        /// <summary>
        /// The code and the text are stored exactly as they are passed in. Nothing here checks or
        /// changes them.
        /// </summary>
        public PrintErrCodeMessage(ECliRetCode eCode, string strErrMessage)
            : base(MessageType.PrintErrCode)
        {
            Code = eCode;
            ErrMessage = strErrMessage;
        }

        public ECliRetCode Code { get; private set; }
        public string ErrMessage { get; private set; }
    }

    /// <summary>
    /// 改名结果
    /// </summary>
    public class RenameAccountMessage : Message
    {
        /// <summary>
        /// The account name and the result code are stored side by side. A handler reads Result to
        /// tell whether the name took effect.
        /// </summary>
        public RenameAccountMessage(string strAccountName, ECliRetCode eResult)
            : base(MessageType.RenameAccount)
        {
            AccountName = strAccountName;
            Result = eResult;
        }

        public string AccountName { get; private set; }
        public ECliRetCode Result { get; private set; }
    }

    /// <summary>
    /// 恩仇录类型切换结果
    /// </summary>
    public class ChangeEnChouMessage : Message
    {
        /// <summary>
        /// EnChouType is a plain int rather than an enum, so its allowed values come from whoever
        /// builds the message.
        /// </summary>
        public ChangeEnChouMessage(int nEnChouType, bool bSuccess)
            : base(MessageType.ChangeEnChou)
        {
            EnChouType = nEnChouType;
            IsSuccess = bSuccess;
        }

        public int EnChouType { get; private set; }
        public bool IsSuccess { get; private set; }
    }

    /// <summary>
    /// 抽奖结果
    /// </summary>
    public class LotteryMessage : Message
    {
        /// <summary>
        /// The lottery type and the error code come with the drop info, so a handler can tell which
        /// draw the drops belong to and whether it worked.
        /// </summary>
        public LotteryMessage(BattleDropInfo oDropInfo, ELotteryType eLotteryType, ECliRetCode eErrCode)
            : base(MessageType.Lottery)
        {
            DropInfo = oDropInfo;
            LotteryType = eLotteryType;
            ErrCode = eErrCode;
        }

        public BattleDropInfo DropInfo { get; private set; }
        public ELotteryType LotteryType { get; private set; }
        public ECliRetCode ErrCode { get; private set; }
    }

    /// <summary>
    /// 恩仇录扫荡结果
    /// </summary>
    public class SaoDangEnChouMessage : Message
    {
        public SaoDangEnChouMessage(SaoDangRes oSaoDangRes)
            : base(MessageType.SaoDangEnChou)
        {
            SaoDangResult = oSaoDangRes;
        }

        public SaoDangRes SaoDangResult { get; private set; }
    }

    /// <summary>
    /// 帮会贡献变化: the current contribution and the total spent so far.
    /// </summary>
    public class AccountGuildContributionChangeMessage : Message
    {
        public AccountGuildContributionChangeMessage(uint dwContributionValue, uint dwContributionValueCost)
            : base(MessageType.AccountGuildContributionChange)
        {
            ContributionValue = dwContributionValue;
            ContributionValueCost = dwContributionValueCost;
        }

        public uint ContributionValue { get; private set; }
        public uint ContributionValueCost { get; private set; }
    }

    /// <summary>
    /// 排行榜信息
    /// </summary>
    public class GetRankInfoMessage : Message
    {
        public GetRankInfoMessage(RankInfo oRankInfo)
            : base(MessageType.GetRankInfo)
        {
            RankInfo = oRankInfo;
        }

        public RankInfo RankInfo { get; private set; }
    }

    /// <summary>
    /// 系统公告
    /// </summary>
    public class SystemMsgComingMessage : Message
    {
        /// <summary>
        /// The two flags are stored as given; this class does not set any order between them.
        /// </summary>
        public SystemMsgComingMessage(string strText, bool bIsUrgent, bool bIsSentByGM)
            : base(MessageType.SystemMsgComing)
        {
            Text = strText;
            IsUrgent = bIsUrgent;
            IsSentByGM = bIsSentByGM;
        }

        public string Text { get; private set; }
        public bool IsUrgent { get; private set; }
        public bool IsSentByGM { get; private set; }
    }

    /// <summary>
    /// 点金结果
    /// </summary>
    public class DianJInResultMessage : Message
    {
        public DianJInResultMessage(DianJinRes oDianJinRes)
            : base(MessageType.DianJinResult)
        {
            DianJinResult = oDianJinRes;
        }

        public DianJinRes DianJinResult { get; private set; }
    }

    /// <summary>
    /// 设置性别结果
    /// </summary>
    public class SetSexMessage : Message
    {
        public SetSexMessage(ESex eSex, ECliRetCode eResult)
            : base(MessageType.SetSex)
        {
            Sex = eSex;
            Result = eResult;
        }

        public ESex Sex { get; private set; }
        public ECliRetCode Result { get; private set; }
    }

    /// <summary>
    /// 设置头像结果
    /// </summary>
    public class SetHeadImageMessage : Message
    {
        public SetHeadImageMessage(uint dwHeadImageID, ECliRetCode eResult)
            : base(MessageType.SetHeadImageID)
        {
            HeadImageID = dwHeadImageID;
            Result = eResult;
        }

        public uint HeadImageID { get; private set; }
        public ECliRetCode Result { get; private set; }
    }
}

/*
 * Defines the messages posted for TaoHua operations: EnterTaoHua, RefreshTaoHua, CheckBaoBox,
 * CheckBigBaoBox and AfterOpenHigh. Each class passes its own MessageType to the Message base.
 * Each exposes its constructor arguments as properties with private setters, so the values are
 * fixed once the message is created.
 */
using GameCore;
using core.message;

namespace core.taohua
{
    public class EnterTaoHuaMessage : Message
    {
        public TaoHuaData taoHuaData
        {
            get;
            private set;
        }

        public bool canEnter
        {
            get;
            private set;
        }

        /// <summary>
        /// suc is stored as canEnter; the TaoHuaData is carried whether or not entry is allowed.
        /// </summary>
        public EnterTaoHuaMessage(TaoHuaData da, bool suc)
            : base(MessageType.EnterTaoHua)
        {
            taoHuaData = da;
            canEnter = suc;
        }
    }

    public class RefreshTaoHuaMessage : Message
    {
        public bool success
        {
            get;
            private set;
        }

        public RefreshTaoHuaMessage(bool suc)
            : base(MessageType.RefreshTaoHua)
        {
            success = suc;
        }
    }

    public class CheckBaoBoxMessage : Message
    {
        public bool success
        {
            get;
            private set;
        }

        public BattleDropInfo battleDropInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// The success flag and the drop info are stored independently; nothing here ties one to
        /// the other.
        /// </summary>
        public CheckBaoBoxMessage(bool suc,BattleDropInfo info)
            : base(MessageType.CheckBaoBox)
        {
            success = suc;
            battleDropInfo = info;
        }
    }

    /// <summary>
    /// Same payload as CheckBaoBoxMessage; only the MessageType differs, and that is how receivers
    /// tell the two apart.
    /// </summary>
    public class CheckBigBaoBoxMessage : Message
    {
        public bool success
        {
            get;
            private set;
        }

        public BattleDropInfo battleDropInfo
        {
            get;
            private set;
        }

        public CheckBigBaoBoxMessage(bool suc, BattleDropInfo info)
            : base(MessageType.CheckBigBaoBox)
        {
            success = suc;
            battleDropInfo = info;
        }
    }

    public class AfterOpenHighMessage : Message
    {
        public bool isOpenHigh
        {
            get;
            private set;
        }

        /// <summary>
        /// The suc argument is stored as isOpenHigh.
        /// </summary>
        public AfterOpenHighMessage(bool suc)
            : base(MessageType.AfterOpenHigh)
        {
            isOpenHigh = suc;
        }
    }
}

/*
 * Notification carrying one bool that says whether the account has a guild, false after
 * construction or Clear. Marshal and UnMarshal write and read the bool. Process copies it into
 * GuildProcessor.HasGuild and, only when it is false, also calls SetNoGuild. Clone round-trips
 * through a stream, and IsCanCache always returns true.
 */
using System;
using OBBENOR;
using GameCore;

    /// <summary>
    /// ?示是否有工会
    /// </summary>
    [Serializable]
    public class PtcM2CNtf_HasGuild : CProtocol
    {
        public const uint PROTOCOL_TYPE = 403;
        public bool m_bHasGuild; // 是否有工会
        
        public PtcM2CNtf_HasGuild() : base(PROTOCOL_TYPE)
        {
            m_bHasGuild = false;
        }

        public override void Clear()
        {
            m_bHasGuild = false;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcM2CNtf_HasGuild();
        }

        public override CData Clone()
        {
            var pipe = new COctetsStream();
            CData data = this.CreateData();
            pipe.Marshal(this);
            pipe.UnMarshal(data);
            return data;
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            pipe.Marshal(this.m_bHasGuild);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            pipe.UnMarshal(ref m_bHasGuild);

            return os;
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            // The as-cast gives null for a callback that is not a CCore, and the next line would
            // then throw.
            var pCCore = pNetworkCallBack as CCore;
            // The flag is set on both branches; only the false case needs the extra reset below.
            pCCore.GuildProcessor.HasGuild = m_bHasGuild;
            if (!m_bHasGuild)
            {
                // Called only after HasGuild has already been set to false, so the processor's
                // state changes in that order.
                pCCore.GuildProcessor.SetNoGuild();
            }
        }
    };

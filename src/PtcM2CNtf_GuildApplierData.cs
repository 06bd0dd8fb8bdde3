/*
 * Notification wrapping one GuildApplierData object, which the constructor creates and Clear
 * resets in place instead of replacing. Marshal and UnMarshal pass it to the stream as CData, and
 * UnMarshal fills the existing object. Process casts the callback to CCore, hands the applier to
 * GuildProcessor.AddApplier and then refreshes the guild dynamic notice. Unlike most protocols
 * here, it does not override IsCanCache.
 */
using System;
using OBBENOR;
using GameCore;

    /// <summary>
    /// 工会申???据
    /// </summary>
    [Serializable]
    public class PtcM2CNtf_GuildApplierData : CProtocol
    {
        public const uint PROTOCOL_TYPE = 643;
        public GuildApplierData m_oApplier; // 工会申???据
        
        public PtcM2CNtf_GuildApplierData() : base(PROTOCOL_TYPE)
        {
            m_oApplier = new GuildApplierData();
        }

        public override void Clear()
        {
            // Resets the existing object instead of allocating a new one, so m_oApplier stays
            // non-null for UnMarshal.
            m_oApplier.Clear();
        }

        public override CData CreateData()
        {
            return new PtcM2CNtf_GuildApplierData();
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

            // The cast selects the stream's CData overload for the nested object.
            pipe.Marshal((CData)this.m_oApplier);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            // Decodes into the instance already held, which must be non-null; the constructor and
            // Clear keep it so.
            pipe.UnMarshal((CData)m_oApplier);

            return os;
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore pCCore = (CCore)pNetworkCallBack;
			// Passes the object this message holds; the notice refresh on the next line runs after
			// the applier has been added.
			pCCore.GuildProcessor.AddApplier(this.m_oApplier);
			pCCore.NoticeProcessor.UpdateGuildDynamicNotice();
        }
    };

/*
 * Notification with an empty body. Marshal and UnMarshal write and read nothing. Process casts the
 * network callback to CCore and calls GuardProcessor.GetExtraGuildContribution, so the event
 * itself is the whole signal. Clone returns a new instance, and IsCanCache always returns true.
 */
using System;
using OBBENOR;
using GameCore;

    /// <summary>
    /// 工会??到?外的工会??
    /// </summary>
    [Serializable]
    public class PtcG2CNtf_GotExtraGuildContribution : CProtocol
    {
        public const uint PROTOCOL_TYPE = 819;

        public PtcG2CNtf_GotExtraGuildContribution() : base(PROTOCOL_TYPE) { }

        public override void Clear()
        {
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcG2CNtf_GotExtraGuildContribution();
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

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            return os;
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            // A direct cast, so a callback that is not a CCore throws InvalidCastException instead
            // of yielding null.
            CCore pCCore = (CCore)pNetworkCallBack;
			// No data from the message is passed on; the call alone reports the event.
			pCCore.GuardProcessor.GetExtraGuildContribution();
        }
    };

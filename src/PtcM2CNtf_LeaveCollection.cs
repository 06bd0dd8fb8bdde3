/*
 * Notification with an empty body. PROTOCOL_TYPE goes to the CProtocol base, and Marshal and
 * UnMarshal write and read nothing. Clone returns a fresh instance through the empty round trip,
 * and IsCanCache always returns true. Process casts the network callback to CCore.
 */
using System;
using OBBENOR;
using GameCore;

    /// <summary>
    /// ?到离?某??集合
    /// </summary>
    [Serializable]
    public class PtcM2CNtf_LeaveCollection : CProtocol
    {
        public const uint PROTOCOL_TYPE = 683;

        public PtcM2CNtf_LeaveCollection() : base(PROTOCOL_TYPE) { }

        public override void Clear()
        {
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcM2CNtf_LeaveCollection();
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
            // Nothing is written, so the protocol type alone identifies this notification on the
            // stream.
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
            // A direct cast, so a callback of another type throws InvalidCastException.
            CCore pCCore = (CCore)pNetworkCallBack;
        }
    };

/*
 * Notification carrying a 64-bit collection id and a leader name string. Both are zero or
 * string.Empty after construction or Clear. Marshal writes the id and then the name, and UnMarshal
 * reads them in that order. Clone copies the message through a stream round trip, and IsCanCache
 * always returns true. Process casts the network callback to CCore.
 */
using System;
using OBBENOR;
using GameCore;

    /// <summary>
    /// ?到邀??家?集合
    /// </summary>
    [Serializable]
    public class PtcM2CNtf_InviteCollectionMember : CProtocol
    {
        public const uint PROTOCOL_TYPE = 685;
        public ulong m_qwCollectionID; // ??集合ID
        public string m_strLeaderName; // ???姓名
        
        public PtcM2CNtf_InviteCollectionMember() : base(PROTOCOL_TYPE)
        {
            m_qwCollectionID = 0;
            // Starts at string.Empty rather than null, so a new instance gives the string overload
            // a non-null value.
            m_strLeaderName = string.Empty;
        }

        public override void Clear()
        {
            m_qwCollectionID = 0;
            m_strLeaderName = string.Empty;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcM2CNtf_InviteCollectionMember();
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

            // The ulong id comes before the string; swapping these lines would require the same
            // swap in UnMarshal.
            pipe.Marshal(this.m_qwCollectionID);
            pipe.Marshal(this.m_strLeaderName);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            pipe.UnMarshal(ref m_qwCollectionID);
            pipe.UnMarshal(ref m_strLeaderName);

            return os;
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            // A direct cast, so a callback of another type throws InvalidCastException.
            CCore pCCore = (CCore)pNetworkCallBack;
        }
    };

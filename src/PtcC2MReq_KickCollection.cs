/*
 * Protocol carrying one 64-bit member id, which is zero after construction or Clear. PROTOCOL_TYPE
 * goes to the CProtocol base. Marshal writes the id and UnMarshal reads it back by ref. Clone
 * copies it through a new stream, and IsCanCache always returns true.
 */
using System;
using OBBENOR;

    /// <summary>
    /// 客?端向?到??求?开
    /// </summary>
    [Serializable]
    public class PtcC2MReq_KickCollection : CProtocol
    {
        public const uint PROTOCOL_TYPE = 687;
        public ulong m_qwMemberID; // 被踢?家ID
        
        public PtcC2MReq_KickCollection() : base(PROTOCOL_TYPE)
        {
            m_qwMemberID = 0;
        }

        public override void Clear()
        {
            m_qwMemberID = 0;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcC2MReq_KickCollection();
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

            // The ulong field picks the ulong overload; the reading side must use the same width.
            pipe.Marshal(this.m_qwMemberID);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            pipe.UnMarshal(ref m_qwMemberID);

            return os;
        }
    };

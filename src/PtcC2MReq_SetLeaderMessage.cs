/*
 * Protocol carrying one string message. The constructor and Clear set it to string.Empty, so a new
 * or cleared instance marshals an empty string rather than null. Marshal writes the string and
 * UnMarshal reads it back by ref. Clone copies it through a stream round trip, and IsCanCache
 * always returns true.
 */
using System;
using OBBENOR;

    /// <summary>
    /// 客?端向?到?服?器??求????留言
    /// </summary>
    [Serializable]
    public class PtcC2MReq_SetLeaderMessage : CProtocol
    {
        public const uint PROTOCOL_TYPE = 439;
        public string m_strMessage; // 留言容
        
        public PtcC2MReq_SetLeaderMessage() : base(PROTOCOL_TYPE)
        {
            // Starting at string.Empty gives the string overload of Marshal a non-null value
            // unless a caller assigns null.
            m_strMessage = string.Empty;
        }

        public override void Clear()
        {
            m_strMessage = string.Empty;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcC2MReq_SetLeaderMessage();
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

            // The string is the only field written, so UnMarshal reads exactly one string back.
            pipe.Marshal(this.m_strMessage);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            pipe.UnMarshal(ref m_strMessage);

            return os;
        }
    };

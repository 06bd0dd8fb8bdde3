/*
 * Protocol carrying one ready flag, which is false after construction or Clear. PROTOCOL_TYPE goes
 * to the CProtocol base, and Marshal and UnMarshal write and read the flag as a bool. Clone copies
 * it by a stream round trip, and IsCanCache always returns true.
 */
using System;
using OBBENOR;

    /// <summary>
    /// 小?的C2M??求
    /// </summary>
    [Serializable]
    public class PtcC2MReq_GroupChallengeReady : CProtocol
    {
        public const uint PROTOCOL_TYPE = 442;
        public bool m_bIsReady; // 玩家准?状?   true:表示已准?  false:表示未准?
        
        public PtcC2MReq_GroupChallengeReady() : base(PROTOCOL_TYPE)
        {
            // Starts as not ready, so a message that is sent without setting the flag reports
            // false.
            m_bIsReady = false;
        }

        public override void Clear()
        {
            m_bIsReady = false;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcC2MReq_GroupChallengeReady();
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

            // Writing the bool is the whole body, so UnMarshal must read exactly one bool.
            pipe.Marshal(this.m_bIsReady);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            pipe.UnMarshal(ref m_bIsReady);

            return os;
        }
    };

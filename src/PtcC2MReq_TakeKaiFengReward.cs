/*
 * Protocol carrying one ushort count, which is zero after construction or Clear. PROTOCOL_TYPE
 * goes to the CProtocol base. Marshal writes the count and UnMarshal reads it back by ref. Clone
 * copies it through a stream round trip, and IsCanCache always returns true.
 */
using System;
using OBBENOR;

    /// <summary>
    /// 客?端??求?取??奖?
    /// </summary>
    [Serializable]
    public class PtcC2MReq_TakeKaiFengReward : CProtocol
    {
        public const uint PROTOCOL_TYPE = 526;
        /// <summary>
        /// A ushort, the same type as KaiFengReward.m_wEnemyHeadCount, so values range from 0 to
        /// 65535.
        /// </summary>
        public ushort m_wEnemyHeadCount; // 杀敌??
        
        public PtcC2MReq_TakeKaiFengReward() : base(PROTOCOL_TYPE)
        {
            m_wEnemyHeadCount = 0;
        }

        public override void Clear()
        {
            m_wEnemyHeadCount = 0;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcC2MReq_TakeKaiFengReward();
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

            // Uses the ushort overload; the reading side must read two bytes' worth of ushort, not
            // an int.
            pipe.Marshal(this.m_wEnemyHeadCount);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            pipe.UnMarshal(ref m_wEnemyHeadCount);

            return os;
        }
    };

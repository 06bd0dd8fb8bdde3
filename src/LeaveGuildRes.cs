/*
 * Result message holding one ECliRetCode, which the constructor and Clear both set to
 * ECRC_SUCCESS. Marshal writes the enum and UnMarshal reads it back by ref. Clone gets its copy
 * through a marshal and unmarshal round trip on a new COctetsStream.
 */
using System;
using OBBENOR;

    [Serializable]
    public class LeaveGuildRes : CData
    {
        public ECliRetCode m_eResult; // 返回结果: 成功/失败/公???


        public LeaveGuildRes()
        {
            // Because success is the default, an unset result cannot be told apart from a real
            // success.
            m_eResult = ECliRetCode.ECRC_SUCCESS;
        }

        public override void Clear()
        {
            m_eResult = ECliRetCode.ECRC_SUCCESS;
        }

        public override CData CreateData()
        {
            return new LeaveGuildRes();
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

            pipe.Marshal(this.m_eResult);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            pipe.UnMarshal(ref m_eResult);

            return os;
        }
    }

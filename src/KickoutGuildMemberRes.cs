/*
 * Result message holding one ECliRetCode. Both the constructor and Clear set ECRC_SUCCESS, so an
 * instance that was never decoded reads as success. Marshal writes the enum, UnMarshal reads it
 * back by ref, and Clone copies it through a stream round trip.
 */
using System;
using OBBENOR;

    [Serializable]
    public class KickoutGuildMemberRes : CData
    {
        public ECliRetCode m_eResult; // 返回结果: 成功/失败/公???


        public KickoutGuildMemberRes()
        {
            // The default is the success code, not a failure, so callers cannot tell an unset
            // result from a real success.
            m_eResult = ECliRetCode.ECRC_SUCCESS;
        }

        public override void Clear()
        {
            m_eResult = ECliRetCode.ECRC_SUCCESS;
        }

        public override CData CreateData()
        {
            return new KickoutGuildMemberRes();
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

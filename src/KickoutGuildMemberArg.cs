/*
 * Message argument carrying one 64-bit account id, which is zero after construction or Clear.
 * Marshal writes it, UnMarshal reads it back by ref, and Clone copies it by a round trip through a
 * new stream.
 */
using System;
using OBBENOR;

    [Serializable]
    public class KickoutGuildMemberArg : CData
    {
        public ulong m_qwAccountID; // 帐号Id


        public KickoutGuildMemberArg()
        {
            m_qwAccountID = 0;
        }

        public override void Clear()
        {
            m_qwAccountID = 0;
        }

        public override CData CreateData()
        {
            return new KickoutGuildMemberArg();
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

            // The cast leaves the value unchanged and keeps the ulong overload; UnMarshal reads
            // the same width into the field.
            pipe.Marshal((ulong)this.m_qwAccountID);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            pipe.UnMarshal(ref m_qwAccountID);

            return os;
        }
    }

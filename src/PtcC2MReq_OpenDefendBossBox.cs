/*
 * Protocol with an empty body. PROTOCOL_TYPE goes to the CProtocol base, and Marshal and UnMarshal
 * write and read nothing. Clone returns a new instance through that empty round trip, and
 * IsCanCache always returns true.
 */
using System;
using OBBENOR;

    /// <summary>
    /// 客?端?服?器打开世??箱的??求
    /// </summary>
    [Serializable]
    public class PtcC2MReq_OpenDefendBossBox : CProtocol
    {
        public const uint PROTOCOL_TYPE = 604;

        public PtcC2MReq_OpenDefendBossBox() : base(PROTOCOL_TYPE) { }

        public override void Clear()
        {
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcC2MReq_OpenDefendBossBox();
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
            // Nothing is written, so any field added later needs matching lines here and in
            // UnMarshal.
            var pipe = (COctetsStream)os;

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            return os;
        }
    };

/*
 * Protocol with no payload. The constructor hands PROTOCOL_TYPE to CProtocol, and Marshal and
 * UnMarshal leave the stream unchanged. Clone produces a fresh instance by the empty round trip,
 * and IsCanCache always returns true.
 */
using System;
using OBBENOR;

    /// <summary>
    /// 客?端向?到??求??集合
    /// </summary>
    [Serializable]
    public class PtcC2MReq_QuitCollection : CProtocol
    {
        public const uint PROTOCOL_TYPE = 679;

        public PtcC2MReq_QuitCollection() : base(PROTOCOL_TYPE) { }

        public override void Clear()
        {
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcC2MReq_QuitCollection();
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
            // An empty body: the protocol type passed to the base is all that tells this message
            // apart.
            var pipe = (COctetsStream)os;

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            return os;
        }
    };

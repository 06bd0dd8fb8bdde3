/*
 * Protocol with no payload. PROTOCOL_TYPE is passed to the CProtocol base, and Marshal and
 * UnMarshal write and read nothing. Clone yields a fresh instance through the empty round trip,
 * and IsCanCache always returns true.
 */
using System;
using OBBENOR;

    /// <summary>
    /// 客?端?求?束?
    /// </summary>
    [Serializable]
    public class PtcC2MReq_StopKaiFengMatch : CProtocol
    {
        public const uint PROTOCOL_TYPE = 722;

        public PtcC2MReq_StopKaiFengMatch() : base(PROTOCOL_TYPE) { }

        public override void Clear()
        {
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcC2MReq_StopKaiFengMatch();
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
            // Nothing is written, so the protocol type alone carries the request.
            var pipe = (COctetsStream)os;

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            return os;
        }
    };

/*
 * Protocol with an empty body. The constructor passes PROTOCOL_TYPE to the CProtocol base, and
 * Marshal and UnMarshal leave the stream untouched. Clone therefore only produces a new instance,
 * and IsCanCache reports true.
 */
using System;
using OBBENOR;

    /// <summary>
    /// 客?端??求?取??集合信息
    /// </summary>
    [Serializable]
    public class PtcC2MReq_GetMyCollection : CProtocol
    {
        public const uint PROTOCOL_TYPE = 727;

        public PtcC2MReq_GetMyCollection() : base(PROTOCOL_TYPE) { }

        public override void Clear()
        {
        }

        /// <summary>
        /// Returns true with no condition; what caching means is up to the caller that checks it on
        /// CProtocol.
        /// </summary>
        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcC2MReq_GetMyCollection();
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

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            return os;
        }
    };

/*
 * Client-to-server request with no payload: Marshal and UnMarshal read and write nothing, so the
 * protocol ID is the only thing that tells it apart. Clone and CreateData both return a fresh
 * instance.
 */
namespace OBBENOR
{
    /**
     * Client -> Server
     */
    public class CPtcReqRecvSeq : CProtocol
    {
        public CPtcReqRecvSeq()
            : base(0)
        {
            // Assigned after base(0), so each instance carries the request's protocol ID.
            m_dwProtocolID = (uint)ESystemProtocolID.PTC_REQ_RECV_PTC_SEQ;
        }

        public override void Clear()
        {
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
        }

        public override CData Clone()
        {
            return new CPtcReqRecvSeq();
        }

        public override CData CreateData()
        {
            return new CPtcReqRecvSeq();
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            return os;
        }
    }
}

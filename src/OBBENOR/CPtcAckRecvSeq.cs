/*
 * Carries one unsigned protocol sequence number from server to client as the only field of its
 * payload. Clone copies that number, CreateData starts from 0, and Process does nothing when the
 * message is received.
 */
namespace OBBENOR
{
    /**
     * Server -> Client
     */
    public class CPtcAckRecvSeq : CProtocol
    {
        public uint m_dwPtcSeq;

        public CPtcAckRecvSeq(uint dwPtcSeq = 0)
            : base(0)
        {
            m_dwPtcSeq = dwPtcSeq;
            // The ID is assigned after base(0) has run, so each instance carries the
            // acknowledgement's protocol ID.
            m_dwProtocolID = (uint)ESystemProtocolID.PTC_ACK_RECV_PTC_SEQ;
        }

        public override void Clear()
        {
            m_dwPtcSeq = 0;
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
        }

        public override CData Clone()
        {
            return new CPtcAckRecvSeq( m_dwPtcSeq );
        }

        public override CData CreateData()
        {
            return new CPtcAckRecvSeq( 0 );
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            // Marshal and UnMarshal must touch fields in the same order; with one field, the wire
            // form is just m_dwPtcSeq.
            os.Marshal( m_dwPtcSeq );

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            os.UnMarshal( ref m_dwPtcSeq );

            return os;
        }
    }
}

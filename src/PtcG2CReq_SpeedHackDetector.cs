/*
 * Answers a timing request from the server. It schedules a delay of the requested duration on the
 * process manager's real-time track and, once that delay succeeds, sends back an ack carrying the
 * same start value. On the wire the ulong start comes first, then the uint duration, and Clone
 * copies the message by passing it through a stream.
 */
using core.process;
using GameCore;
using OBBENOR;

public class PtcG2CReq_SpeedHackDetector : CProtocol
{
    public const uint PROTOCOL_TYPE = 712;

    /// <summary>
    /// This value is never interpreted here; it is only echoed back in the ack.
    /// </summary>
    public ulong m_qwStart;

    public uint m_dwDuration;

    public PtcG2CReq_SpeedHackDetector()
        : base(712)
    {
        m_qwStart = 0L;
        m_dwDuration = 0;
    }

    public override void Clear()
    {
        m_qwStart = 0L;
        m_dwDuration = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CReq_SpeedHackDetector();
    }

    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData result = CreateData();
        cOctetsStream.Marshal(this);
        cOctetsStream.UnMarshal(result);
        return result;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.Marshal(m_qwStart);
        cOctetsStream.Marshal(m_dwDuration);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(ref m_qwStart);
        cOctetsStream.UnMarshal(ref m_dwDuration);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // The duration is passed to DelayProcess exactly as received, along with a literal 0 as
        // the second argument.
        DelayProcess delayProcess = new DelayProcess(m_dwDuration, 0);
        // The start value is stored on Tag and read back from sender inside the handler, so the
        // ack uses the value held by the process rather than by this message.
        delayProcess.Tag = m_qwStart;
        delayProcess.OnStateChanged += delegate(object sender, ProcessStateChangedEventArgs e)
        {
            // Only a change to Succeeded sends the ack; any other state change sends nothing.
            if (e.NewState == ProcessState.Succeeded)
            {
                // Tag holds a boxed ulong, so this unboxing cast has to name ulong exactly.
                ulong qwStart = (ulong)(sender as DelayProcess).Tag;
                PtcC2GAck_SpeedHackDetector oAck = new PtcC2GAck_SpeedHackDetector();
                oAck.m_qwStart = qwStart;
                pCore.SendProtocol(oAck);
            }
        };
        // The handler is attached before the process is added, so the state change that signals
        // completion is not missed.
        pCore.ProcessManager.AttachRealTime(delayProcess);
    }
}

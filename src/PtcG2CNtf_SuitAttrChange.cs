/*
 * A protocol message carrying one suit ID. Marshal writes the ID, UnMarshal reads it back, Clone
 * copies through a new stream, and IsCanCache returns true. When the message is received, Process
 * wraps the ID in a SuitAttrChangedMessage and posts it to the core's message dispatcher.
 */
using System;

using OBBENOR;

using GameCore;

public class PtcG2CNtf_SuitAttrChange : CProtocol
{
    public UInt32 m_dwSuitID;

    public PtcG2CNtf_SuitAttrChange()
        : base(PROTOCOL_TYPE)
    {
        m_dwSuitID = 0;
    }

    public override void Clear()
    {
        m_dwSuitID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_SuitAttrChange();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cl = CreateData();

        os.Marshal(this);
        os.UnMarshal(cl);
        return cl;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.Marshal(m_dwSuitID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_dwSuitID);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        SuitAttrChangedMessage oMessage = new SuitAttrChangedMessage(m_dwSuitID);
        // The dispatcher is reached through the CSingletonCore instance, not through the
        // pNetworkCallBack argument.
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(oMessage);
    }

    public const UInt32 PROTOCOL_TYPE = 0x9f;   //159
}

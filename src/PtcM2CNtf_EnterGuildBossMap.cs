/*
 * Notification carrying one client return code for entering the guild boss map; the code is
 * serialized on its own and defaults to ECRC_SUCCESS.
 */
using GameCore;
using OBBENOR;

public class PtcM2CNtf_EnterGuildBossMap : CProtocol
{
    public PtcM2CNtf_EnterGuildBossMap() : base (739)
    {
    }

    public override void Clear()
    {
        // Clear resets to the same success code as the field initializer, so a cleared message and
        // a new one serialize alike.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override bool IsCanCache() { return true; }
    
    public override CData CreateData()
    {
        return new PtcM2CNtf_EnterGuildBossMap();
    }
    public override CData Clone()
    {
        COctetsStream tmpStream = new COctetsStream();
        CData pData = CreateData();
        tmpStream.Marshal(this);
        tmpStream.UnMarshal(pData);

        return pData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        Stream.Marshal(m_eResult);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        Stream.UnMarshal(ref m_eResult);
        return os;
    }
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore Core = (CCore)pNetworkCallBack;
            
    }

    /// <summary>
    /// Equals the type number given to the base constructor.
    /// </summary>
    public const uint PROTOCOL_TYPE = 739;
    public ECliRetCode m_eResult      = ECliRetCode.ECRC_SUCCESS   ;//成功或失败达到指定的次数
    
}

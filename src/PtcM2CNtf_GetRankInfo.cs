/*
 * Defines message type 344, whose body is one nested RankInfo that is serialized as a whole
 * through the stream. When the message arrives, Process wraps that RankInfo in a
 * GetRankInfoMessage and posts it to the core's message dispatcher.
 */
using OBBENOR;
using GameCore;
public class PtcM2CNtf_GetRankInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 344;
    public RankInfo m_oRankInfo;
	public PtcM2CNtf_GetRankInfo() : base(PROTOCOL_TYPE)
	{
        m_oRankInfo = new RankInfo();
	}

	public override void Clear()
	{
        m_oRankInfo.Clear();
	}
    
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_GetRankInfo();
	}

	public override OBBENOR.CData Clone()  
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;	
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{ 
		COctetsStream os_ = (COctetsStream)os; 
		os_.Marshal(m_oRankInfo); 
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		// UnMarshal fills the RankInfo that the constructor allocated. Because the argument is not
		// passed by ref, the call cannot replace it with a new object.
		os_.UnMarshal(m_oRankInfo); 
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack,uint dwTcpLinkID)
	{
        // The message receives this protocol's own RankInfo instance; no copy is made here.
        GetRankInfoMessage oMessage = new GetRankInfoMessage(m_oRankInfo);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(oMessage);
    }
}

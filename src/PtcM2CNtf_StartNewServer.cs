/*
 * A message with no payload: Marshal and UnMarshal leave the stream untouched, so its meaning lies
 * entirely in protocol type 462. Clone therefore yields a blank new instance.
 */
using OBBENOR;
using GameCore;

//   l停机维护通知|_null_|
public class PtcM2CNtf_StartNewServer : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 462;

////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcM2CNtf_StartNewServer():base(PROTOCOL_TYPE)
	{
	}

	public override void Clear()
	{
	} 	
	
	public override bool IsCanCache() 
	{
		return (true);		
	}	

	public override CData CreateData()
	{
		return new PtcM2CNtf_StartNewServer();
	}
	
	public override CData Clone()
	{
		COctetsStream ocTempSteram = new COctetsStream();
			ocTempSteram.Marshal(this);
		CData roRes = CreateData();
		ocTempSteram.UnMarshal(roRes);
		return roRes;
	}		

	/// <summary>
	/// Nothing is written, so the encoded body is empty; adding a field would need a matching write
	/// here and a read in UnMarshal.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CLogProcessor.Instance().LOG_INF(string.Empty);
		CCore pkCore = (CCore)pNetworkCallBack;
	}
	
}

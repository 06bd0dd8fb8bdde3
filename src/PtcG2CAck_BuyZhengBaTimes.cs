/*
 * Carries a single ECliRetCode field that goes out and comes back as the only serialized value. On
 * receipt, Process wraps the code in a BuyZhengBaTimesMessage and posts it to the shared
 * dispatcher. A new or cleared instance reads as ECRC_SUCCESS until UnMarshal overwrites the
 * field.
 */
using System.Runtime.InteropServices;
using GameCore;

public class PtcG2CAck_BuyZhengBaTimes : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 354;
	
	public ECliRetCode m_eErrorCode; //错误码
	
	public PtcG2CAck_BuyZhengBaTimes(): base(PROTOCOL_TYPE)
	{
		m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
	}
	
	/// <summary>
	/// Resets to the constructor's default, so a reused instance does not keep the previous error
	/// code.
	/// </summary>
	public override void Clear()
	{
		m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
	}
	
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_BuyZhengBaTimes();
	}
	
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.Marshal(m_eErrorCode);
		
		return os;
	}
	
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.UnMarshal(ref m_eErrorCode);
	
		return os;
	}
	
	/// <summary>
	/// The dispatcher is reached through CSingletonCore rather than the callback argument, so
	/// pNetworkCallBack and dwTcpLinkID play no part in the result.
	/// </summary>
	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{	
		BuyZhengBaTimesMessage msg = new BuyZhengBaTimesMessage(m_eErrorCode);
		CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
	}
    
}

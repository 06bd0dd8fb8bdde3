/*
 * Holds an error code followed by a uint damage value, and both go onto the stream in that order.
 * Construction and Clear set the pair to ECRC_SUCCESS and 0. Clone rebuilds the pair in a new
 * instance through a stream round trip.
 */
using System.Runtime.InteropServices;
using GameCore;

public class PtcG2CAck_ZhengBaSaoDang : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 754;
	
	public ECliRetCode m_eErrCode; //错误码
	public uint m_dwDamage; //伤害值
	
	public PtcG2CAck_ZhengBaSaoDang(): base(PROTOCOL_TYPE)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwDamage = 0;
	}
	
	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwDamage = 0;
	}
	
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_ZhengBaSaoDang();
	}
	
	/// <summary>
	/// Both fields travel through a new stream and are read back into the object from CreateData.
	/// Any field added later must also be added to Marshal and UnMarshal, or the copy will keep its
	/// default value.
	/// </summary>
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	
	/// <summary>
	/// The error code is written before the damage, and UnMarshal reads in the same order. Swapping
	/// one side alone would place each value in the other field.
	/// </summary>
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.Marshal(m_eErrCode);
		OctetStream.Marshal(m_dwDamage);
		
		return os;
	}
	
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.UnMarshal(ref m_eErrCode);
		OctetStream.UnMarshal(ref m_dwDamage);
	
		return os;
	}
	
	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{	
		CCore guicontroller = (CCore) pNetworkCallBack;
	}
}

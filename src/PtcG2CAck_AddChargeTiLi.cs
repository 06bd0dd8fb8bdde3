/*
 * Defines a protocol message carrying two unsigned 32-bit values, m_dwAddChargeTiLi and
 * m_dwYuanBao, which the constructor and Clear set to 0 and which are encoded in that order.
 */
using OBBENOR;

public class PtcG2CAck_AddChargeTiLi : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x291;
	public System.UInt32 m_dwAddChargeTiLi;
	public System.UInt32 m_dwYuanBao;
	public PtcG2CAck_AddChargeTiLi() : base(PROTOCOL_TYPE)
	{
		m_dwAddChargeTiLi = (System.UInt32)0;
		m_dwYuanBao = (System.UInt32)0;
	}

	override public void Clear()
	{
		m_dwAddChargeTiLi = (System.UInt32)0;
		m_dwYuanBao = (System.UInt32)0;
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcG2CAck_AddChargeTiLi();
	}

	override public CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;
	}

	override public IOctetsStream Marshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		// Both fields share one type and width, so swapping the order on only one side would not
		// misalign the stream, but it would silently exchange the two values.
		os.Marshal(((System.UInt32)m_dwAddChargeTiLi));
		os.Marshal(((System.UInt32)m_dwYuanBao));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_dwAddChargeTiLi);
		os.UnMarshal(ref m_dwYuanBao);
		return _os_;
	}

	override public void Process(INetworkCallBack pNetworkCallBack, System.UInt32 dwTcpLinkID)
	{
		// This cast throws InvalidCastException when the callback object is not a GameCore.CCore.
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

}

/*
 * Defines a protocol message carrying m_wDay, m_bIsCharge and m_eResult, written and read in that
 * order; the constructor and Clear reset them to 0, false and ECliRetCode.ECRC_SUCCESS, so a
 * cleared message reads as a success.
 */
using OBBENOR;

public class PtcG2CAck_ActivityReceive : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x1C7;
	public System.UInt16 m_wDay;
	public System.Boolean m_bIsCharge;
	public ECliRetCode m_eResult;
	public PtcG2CAck_ActivityReceive() : base(PROTOCOL_TYPE)
	{
		m_wDay = (System.UInt16)0;
		m_bIsCharge = (System.Boolean)false;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	override public void Clear()
	{
		m_wDay = (System.UInt16)0;
		m_bIsCharge = (System.Boolean)false;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcG2CAck_ActivityReceive();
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
		// Marshal and UnMarshal must keep the order UInt16, bool, result code; changing it on one
		// side without the other misreads every field after the change.
		os.Marshal(((System.UInt16)m_wDay));
		os.Marshal(((System.Boolean)m_bIsCharge));
		os.Marshal(((ECliRetCode)m_eResult));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_wDay);
		os.UnMarshal(ref m_bIsCharge);
		os.UnMarshal(ref m_eResult);
		return _os_;
	}

	override public void Process(INetworkCallBack pNetworkCallBack, System.UInt32 dwTcpLinkID)
	{
		// This cast throws InvalidCastException if the callback object is not a GameCore.CCore.
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

}

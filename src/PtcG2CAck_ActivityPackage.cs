/*
 * Defines a protocol message carrying a day number and a result code. When the code is
 * ECRC_SUCCESS, Process sets the bit for that day in the account's activity package mask and calls
 * NoticeProcessor.UpdateActivityNotice; with any other code, it changes nothing.
 */
using OBBENOR;

public class PtcG2CAck_ActivityPackage : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x315;
	public System.UInt16 m_wDay;
	public ECliRetCode m_eErrCode;
	public PtcG2CAck_ActivityPackage() : base(PROTOCOL_TYPE)
	{
		m_wDay = (System.UInt16)0;
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	override public void Clear()
	{
		m_wDay = (System.UInt16)0;
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcG2CAck_ActivityPackage();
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
		os.Marshal(((System.UInt16)m_wDay));
		os.Marshal(((ECliRetCode)m_eErrCode));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_wDay);
		os.UnMarshal(ref m_eErrCode);
		return _os_;
	}

	override public void Process(INetworkCallBack pNetworkCallBack, System.UInt32 dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
		if(m_eErrCode == ECliRetCode.ECRC_SUCCESS)
		{
			// Sets bit m_wDay of m_dwPackageNotice and leaves the other bits as they are: a day of
			// 3 ORs in 1 << 3 = 8. C# uses only the low five bits of an int shift count on a uint,
			// so a day of 33 would set bit 1.
			pCore.Account.AccountInfo.m_oAccountMainData.m_oActivityInfo.m_dwPackageNotice |= (uint)1 << (int)m_wDay;
			pCore.NoticeProcessor.UpdateActivityNotice();
		}
	}

}

/*
 * Defines a protocol message whose body is a single ECliRetCode, m_eErrCode, which the constructor
 * and Clear set to ECRC_SUCCESS, so a fresh or cleared message reports success.
 */
using OBBENOR;

public class PtcG2CAck_BuyExpMedicine : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x1D0;
	public ECliRetCode m_eErrCode;
	public PtcG2CAck_BuyExpMedicine() : base(PROTOCOL_TYPE)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	override public void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcG2CAck_BuyExpMedicine();
	}

	override public CData Clone()
	{
		// Copies the code by writing this instance to a new stream and reading it into a fresh
		// instance from CreateData.
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;
	}

	override public IOctetsStream Marshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.Marshal(((ECliRetCode)m_eErrCode));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_eErrCode);
		return _os_;
	}

	override public void Process(INetworkCallBack pNetworkCallBack, System.UInt32 dwTcpLinkID)
	{
		// This cast throws InvalidCastException if the callback object is not a GameCore.CCore.
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

}

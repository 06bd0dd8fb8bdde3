/*
 * Defines a protocol message whose body is one string, m_strCardID, which starts as string.Empty
 * and is reset to it by Clear.
 */
using OBBENOR;

public class PtcC2MReq_NewbieCard : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x1FE;
	public System.String m_strCardID;
	public PtcC2MReq_NewbieCard() : base(PROTOCOL_TYPE)
	{
		m_strCardID = ((System.String)string.Empty);
	}

	override public void Clear()
	{
		m_strCardID = ((System.String)string.Empty);
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcC2MReq_NewbieCard();
	}

	override public CData Clone()
	{
		// Writes this instance to a fresh stream and reads it into a new one from CreateData,
		// giving a separate message with the same m_strCardID.
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;
	}

	override public IOctetsStream Marshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.Marshal(((System.String)m_strCardID));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_strCardID);
		return _os_;
	}

}

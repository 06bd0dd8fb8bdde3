/*
 * Defines a protocol message whose body is one string, m_strAccountName, which starts as
 * string.Empty and Clear resets it to string.Empty rather than null.
 */
using OBBENOR;

public class PtcC2GReq_RenameAccount : CProtocol
{
	public const uint PROTOCOL_TYPE = 0xDC;
	public System.String m_strAccountName;
	public PtcC2GReq_RenameAccount() : base(PROTOCOL_TYPE)
	{
		m_strAccountName = ((System.String)string.Empty);
	}

	override public void Clear()
	{
		m_strAccountName = ((System.String)string.Empty);
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcC2GReq_RenameAccount();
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
		// This string is the only field, so the body is whatever COctetsStream writes for one
		// string; UnMarshal passes the field by ref so that the value it reads can be stored
		// there.
		os.Marshal(((System.String)m_strAccountName));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_strAccountName);
		return _os_;
	}

}

/*
 * Defines a protocol message carrying two strings, m_strDumpInfo then m_strBugInfo, which start as
 * string.Empty and are reset to it by Clear; Marshal and UnMarshal handle them in that fixed
 * order, and Clone copies them by a stream round trip.
 */
using OBBENOR;

public class PtcC2MNtf_UploadDump : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x189;
	public System.String m_strDumpInfo;
	public System.String m_strBugInfo;
	public PtcC2MNtf_UploadDump() : base(PROTOCOL_TYPE)
	{
		m_strDumpInfo = ((System.String)string.Empty);
		m_strBugInfo = ((System.String)string.Empty);
	}

	override public void Clear()
	{
		m_strDumpInfo = ((System.String)string.Empty);
		m_strBugInfo = ((System.String)string.Empty);
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcC2MNtf_UploadDump();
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
		// Both fields are strings, so swapping their order in only one of Marshal or UnMarshal
		// would not fail visibly, but it would exchange the two values.
		os.Marshal(((System.String)m_strDumpInfo));
		os.Marshal(((System.String)m_strBugInfo));
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal(ref m_strDumpInfo);
		os.UnMarshal(ref m_strBugInfo);
		return _os_;
	}

}

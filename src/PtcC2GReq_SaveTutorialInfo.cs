/*
 * Defines a protocol message whose body is one TutorialProgressInfo, created in the constructor
 * and reset through its own Clear.
 */
using OBBENOR;

public class PtcC2GReq_SaveTutorialInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x1A5;
	public TutorialProgressInfo m_oProgressInfo;
	public PtcC2GReq_SaveTutorialInfo() : base(PROTOCOL_TYPE)
	{
		m_oProgressInfo = new TutorialProgressInfo();
	}

	override public void Clear()
	{
		m_oProgressInfo.Clear();
	}

	override public CData CreateData()
	{
		return new PtcC2GReq_SaveTutorialInfo();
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
		os.Marshal(m_oProgressInfo);
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		// The object is passed without ref, so after reading, this field still refers to the same
		// instance it held before the call.
		os.UnMarshal(m_oProgressInfo);
		return _os_;
	}

}

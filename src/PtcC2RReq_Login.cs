/*
 * Defines a protocol message whose body is one LoginArg object, created in the constructor, reset
 * through its own Clear, and written or read whole by the stream.
 */
using OBBENOR;

public class PtcC2RReq_Login : CProtocol
{
	public const uint PROTOCOL_TYPE = 0xCB;
	public LoginArg m_oLoginArg;
	public PtcC2RReq_Login() : base(PROTOCOL_TYPE)
	{
		m_oLoginArg = new LoginArg();
	}

	override public void Clear()
	{
		m_oLoginArg.Clear();
	}

	override public CData CreateData()
	{
		return new PtcC2RReq_Login();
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
		os.Marshal(m_oLoginArg);
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		// The object is passed without ref, so this field holds the same LoginArg instance after
		// reading as before it.
		os.UnMarshal(m_oLoginArg);
		return _os_;
	}

}

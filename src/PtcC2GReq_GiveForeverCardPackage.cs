/*
 * Defines a protocol message with no fields, identified only by its protocol type; Marshal and
 * UnMarshal write and read nothing, so the encoded body is empty.
 */
using OBBENOR;

public class PtcC2GReq_GiveForeverCardPackage : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x222;
	public PtcC2GReq_GiveForeverCardPackage() : base(PROTOCOL_TYPE)
	{
	}

	override public void Clear()
	{
	}

	override public System.Boolean IsCanCache()
	{
		return true;
	}

	override public CData CreateData()
	{
		return new PtcC2GReq_GiveForeverCardPackage();
	}

	override public CData Clone()
	{
		// Copies by writing this instance to a new stream and reading that back into a fresh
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
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		return _os_;
	}

}

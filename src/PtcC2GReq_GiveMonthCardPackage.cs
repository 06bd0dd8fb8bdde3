/*
 * Defines a protocol message with no fields; its protocol type is its whole meaning, Clear has
 * nothing to reset, and Marshal and UnMarshal add no bytes.
 */
using OBBENOR;

public class PtcC2GReq_GiveMonthCardPackage : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x21f;
	public PtcC2GReq_GiveMonthCardPackage() : base(PROTOCOL_TYPE)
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
		return new PtcC2GReq_GiveMonthCardPackage();
	}

	override public CData Clone()
	{
		// Clone still round-trips through a stream, which here yields an empty new instance of the
		// same type.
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

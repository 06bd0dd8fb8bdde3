/*
 * Defines a protocol message with no fields, so only its protocol type distinguishes it; Marshal
 * and UnMarshal write and read nothing.
 */
using OBBENOR;

public class PtcC2MReq_GetTianTiRank : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x266;
	public PtcC2MReq_GetTianTiRank() : base(PROTOCOL_TYPE)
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
		return new PtcC2MReq_GetTianTiRank();
	}

	override public CData Clone()
	{
		// Clone round-trips through a new stream, producing a fresh empty instance of the same
		// type.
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

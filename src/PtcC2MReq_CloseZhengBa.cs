/*
 * Defines a request with no fields that is identified only by type number 366, which is passed to
 * the base constructor. Marshal and UnMarshal write and read no bytes. A clone therefore ends up
 * as a fresh instance from CreateData.
 */
using System.Runtime.InteropServices;
using GameCore;

public class PtcC2MReq_CloseZhengBa : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 366;
	
	public PtcC2MReq_CloseZhengBa(): base(PROTOCOL_TYPE){}
	
	public override void Clear()
	{
	}
	
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcC2MReq_CloseZhengBa();
	}
	
	/// <summary>
	/// The copy goes through a new stream round trip, so it carries only what Marshal and UnMarshal
	/// handle, which here is nothing.
	/// </summary>
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		
		return os;
	}
	
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
	
		return os;
	}
}

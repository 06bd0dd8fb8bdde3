/*
 * Defines a request with no fields, identified by type number 361, which is passed to the base
 * constructor. It has no payload, so its Marshal and UnMarshal write and read no bytes.
 */
using System.Runtime.InteropServices;
using GameCore;

public class PtcC2MReq_GetZhengBaInfo : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 361;
	
	public PtcC2MReq_GetZhengBaInfo(): base(PROTOCOL_TYPE){}
	
	public override void Clear()
	{
	}
	
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcC2MReq_GetZhengBaInfo();
	}
	
	/// <summary>
	/// The copy is made by writing to a fresh stream and reading back into a new instance from
	/// CreateData.
	/// </summary>
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	
	/// <summary>
	/// The cast runs even though nothing is written, so a stream that is not a COctetsStream throws
	/// here.
	/// </summary>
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

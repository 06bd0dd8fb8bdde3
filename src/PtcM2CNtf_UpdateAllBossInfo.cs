/*
 * Carries a list of BossSummaryInfo entries as its only serialized field, written and read as one
 * list. The list instance comes from the constructor. Clear empties it in place, and UnMarshal
 * fills it because it is passed without ref.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GameCore;

public class PtcM2CNtf_UpdateAllBossInfo : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 698;
	
	public System.Collections.Generic.List<BossSummaryInfo> m_oBossSummaryInfo;
	
	public PtcM2CNtf_UpdateAllBossInfo(): base(PROTOCOL_TYPE)
	{
		m_oBossSummaryInfo = new System.Collections.Generic.List<BossSummaryInfo>();
	}
	
	public override void Clear()
	{
		m_oBossSummaryInfo.Clear();
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_UpdateAllBossInfo();
	}
	
	/// <summary>
	/// The clone receives its own list from CreateData, and the stream round trip fills that list.
	/// The entries therefore come from the stream rather than from this object's list.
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
		OctetStream.Marshal(m_oBossSummaryInfo);
		
		return os;
	}
	
	/// <summary>
	/// Because the list is not passed by ref, the callee can only change its contents and cannot
	/// replace the field.
	/// </summary>
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.UnMarshal(m_oBossSummaryInfo);
	
		return os;
	}
	
	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{	
		CCore guicontroller = (CCore) pNetworkCallBack;
	}
}

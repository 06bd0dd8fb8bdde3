/*
 * Protocol type 173 carrying a list of mail IDs, which are written and read through the stream's
 * list overloads; Clone copies it by marshalling into a fresh stream and unmarshalling into a new
 * instance.
 */
using System.Collections.Generic;

public class PtcC2GReq_GetMailAttachment : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 173u;

	public List<uint> m_oMailIDList;

	public PtcC2GReq_GetMailAttachment()
		: base(173u)
	{
		m_oMailIDList = new List<uint>();
	}

	public override void Clear()
	{
		m_oMailIDList.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_GetMailAttachment();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		cOctetsStream.Marshal((OBBENOR.CData)this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os2 = (COctetsStream)os;
		os2.Marshal(m_oMailIDList);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os2 = (COctetsStream)os;
		// UnMarshal is handed the list allocated by the constructor, so that allocation is
		// required before any read; Clear empties the same list rather than replacing it.
		os2.UnMarshal(m_oMailIDList);
		return os;
	}
}

/*
 * Holds a list of RoleQueueInfo entries and passes the whole list to the stream's list overloads
 * for serialization. Clone copies by marshalling into a fresh stream and unmarshalling into a new
 * instance.
 */
using System.Collections.Generic;

public class GetQueueListRes : OBBENOR.CData
{
	public List<RoleQueueInfo> m_oRoleQueueInfoVector;

	public GetQueueListRes()
	{
		m_oRoleQueueInfoVector = new List<RoleQueueInfo>();
	}

	public override void Clear()
	{
		m_oRoleQueueInfoVector.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new GetQueueListRes();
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
		os2.Marshal(m_oRoleQueueInfoVector);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os2 = (COctetsStream)os;
		// The list object made in the constructor is the read target, so that allocation must
		// stay; Clear empties the same list rather than replacing it.
		os2.UnMarshal(m_oRoleQueueInfoVector);
		return os;
	}
}

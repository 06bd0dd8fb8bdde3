/*
 * Links a ushort system ID to two ushort faction IDs, each zero on construction and after Clear,
 * and writes and reads the three in the order system ID, first faction, second faction.
 */
using OBBENOR;
public class SystemFactionConf: CData {
	//功能表ID
	public ushort m_wSystemID;
	//势力1
	public ushort m_wFactionID1;
	//势力2
	public ushort m_wFactionID2;
	public SystemFactionConf()
	{
		m_wSystemID = 0;
		m_wFactionID1 = 0;
		m_wFactionID2 = 0;
	}

	public override void Clear()
	{
		m_wSystemID = 0;
		m_wFactionID1 = 0;
		m_wFactionID2 = 0;
	}

	public override CData CreateData()
	{
		return new SystemFactionConf();
	}

	public override CData Clone()
	{
			COctetsStream oos = new COctetsStream();
			CData clone = CreateData();
			oos.Marshal((CData)this);
			oos.UnMarshal(clone);
			return clone;
		}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).Marshal(m_wSystemID);
		((IOctetsStream)oos).Marshal(m_wFactionID1);
		((IOctetsStream)oos).Marshal(m_wFactionID2);
		return os;
	}
	/// <summary>
	/// Reads in Marshal's order: a record with system 5 and factions 2 and 7 is written 5, 2, 7 and
	/// read back into the same fields.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).UnMarshal(ref m_wSystemID);
		((IOctetsStream)oos).UnMarshal(ref m_wFactionID1);
		((IOctetsStream)oos).UnMarshal(ref m_wFactionID2);
		return os;
	}
}

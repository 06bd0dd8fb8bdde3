/*
 * Holds one equipment record of ID, level and experience as a CData that a COctetsStream can write
 * and read. Marshal and UnMarshal walk the three fields in the same order, and that order is the
 * wire layout. Clone copies the record by running it through that round trip into a new instance.
 */
using System;
using OBBENOR;

public class EquipData : CData
{
    public UInt32 m_dwEquipID;

    public UInt16 m_wEquipLevel;

    public UInt32 m_dwEquipExp;

	public EquipData()
	{
        m_dwEquipID = 0;
        m_wEquipLevel = 0;
        m_dwEquipExp = 0;
	}

	public override void Clear()
	{
        m_dwEquipID = 0;
        m_wEquipLevel = 0;
        m_dwEquipExp = 0;
	}

	public override CData CreateData()
	{
		return new EquipData();
	}

    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oData = CreateData();
        // Clone writes this object into a new stream and reads it back into the instance from
        // CreateData, so it only works while Marshal and UnMarshal stay in step.
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_dwEquipID);
        oOs.Marshal(m_wEquipLevel);
        oOs.Marshal(m_dwEquipExp);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        // Fields are read back by position, so this order must match Marshal exactly; moving one
        // read shifts every value after it.
        oOs.UnMarshal(ref m_dwEquipID);
        oOs.UnMarshal(ref m_wEquipLevel);
        oOs.UnMarshal(ref m_dwEquipExp);
		return os;
	}
}

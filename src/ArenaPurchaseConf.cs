/*
 * Holds one purchase configuration row of four uint values: a purchase ID, a daily arena count, an
 * arena fight time and a revenge cost, serialized through COctetsStream. Marshal and UnMarshal
 * list the fields in the same order, and the byte layout depends on that. Clone reuses them by
 * writing this object to a scratch stream and reading it into a new instance from CreateData.
 */
using OBBENOR;

public class ArenaPurchaseConf : CData
{
    public uint m_dwPurchaseID;
    public uint m_dwDayArenaTimes;
    public uint m_dwArenaFightTime;
	public uint m_dwArenaRevengeCost;
    
    public ArenaPurchaseConf()
        : base()
    {
        m_dwPurchaseID = 0;
        m_dwDayArenaTimes = 0;
        m_dwArenaFightTime = 0;
		m_dwArenaRevengeCost = 0;
    }

    public override void Clear()
    {
        m_dwPurchaseID = 0;
        m_dwDayArenaTimes = 0;
        m_dwArenaFightTime = 0;
		m_dwArenaRevengeCost = 0;
    }

    public override CData CreateData()
    {
        return new ArenaPurchaseConf();
    }
    
    public override CData Clone()
    {
        COctetsStream oKStream = new COctetsStream();
        CData poData = CreateData();
        oKStream.Marshal(this);
        oKStream.UnMarshal(poData);
        return poData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException when os is any IOctetsStream other than a
        // COctetsStream.
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.Marshal(m_dwPurchaseID);
        oKStream.Marshal(m_dwDayArenaTimes);
        oKStream.Marshal(m_dwArenaFightTime);
        oKStream.Marshal(m_dwArenaRevengeCost);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.UnMarshal(ref m_dwPurchaseID);
        oKStream.UnMarshal(ref m_dwDayArenaTimes);
        oKStream.UnMarshal(ref m_dwArenaFightTime);
        oKStream.UnMarshal(ref m_dwArenaRevengeCost);
        return os;
    }
}

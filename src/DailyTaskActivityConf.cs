/*
 * Holds one reward entry: a box ID, a required activity value, experience, gold, m_dwYuanBao and
 * an item list. Marshal and UnMarshal walk these six fields in the same order. Clone reuses that
 * pair to copy the object through a fresh COctetsStream.
 */
using System.Collections.Generic;
using OBBENOR;

public class DailyTaskActivityConf : CData
{
    public DailyTaskActivityConf()
    {
        m_wBoxID = 0;
        m_wNeedActivity = 0;
        m_dwExp = 0;
        m_nGold = 0;
        m_dwYuanBao = 0;
        // The list is created once here. Clear empties it in place, so it must stay non-null or
        // Clear throws a NullReferenceException.
        m_oItems = new List<ItemChangeInfo>();
    }
    public ushort m_wBoxID;
    public ushort m_wNeedActivity;
    public uint m_dwExp;
    public int m_nGold;
    public uint m_dwYuanBao;
    public List<ItemChangeInfo> m_oItems;


    public override void Clear()
    {
        m_wBoxID = 0;
        m_wNeedActivity = 0;
        m_dwExp = 0;
        m_nGold = 0;
        m_dwYuanBao = 0;
        m_oItems.Clear();
    }


    public override CData CreateData() { return new DailyTaskActivityConf(); }


    /// <summary>
    /// Copies by writing this object into a new stream and reading it back into a blank instance
    /// from CreateData, so the copy holds exactly what Marshal writes.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData pData = CreateData();
        oStream.Marshal(this);
        oStream.UnMarshal(pData);
        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException if os is any other IOctetsStream implementation.
        COctetsStream oStream = (COctetsStream)os;
        oStream.Marshal(m_wBoxID);
        oStream.Marshal(m_wNeedActivity);
        oStream.Marshal(m_dwExp);
        oStream.Marshal(m_nGold);
        oStream.Marshal(m_dwYuanBao);
        oStream.Marshal(m_oItems);
        return os;
    }


    /// <summary>
    /// Reads the fields in the order Marshal writes them. Reordering either method alone shifts
    /// every later field.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_wBoxID);
        oStream.UnMarshal(ref m_wNeedActivity);
        oStream.UnMarshal(ref m_dwExp);
        oStream.UnMarshal(ref m_nGold);
        oStream.UnMarshal(ref m_dwYuanBao);
        oStream.UnMarshal(m_oItems);
        return os;
    }
}

/*
 * Carries a player's arena record: the win count, the current, last, max and raised rank, the
 * defence hero IDs and a list of ArenaBattleInfo entries. Marshal and UnMarshal mirror each other
 * field for field, with the five counters first and the two lists after. Clone relies on that
 * symmetry: it writes this object into a scratch stream and reads it back into a fresh instance
 * from CreateData.
 */
using System.Collections.Generic;
using OBBENOR;

public class ArenaDBData : CData
{
	public uint m_dwArenaWinCount;
	public uint m_dwArenaRank;
	public uint m_dwLastArenaRank;
	public uint m_dwMaxRank;
	public uint m_dwRaiseRank;

    /// <summary>
    /// Both lists are built in the constructor and are emptied, not replaced, by Clear. UnMarshal
    /// receives them without ref, so it fills the existing instances and any outside reference to
    /// them sees the new contents.
    /// </summary>
    public List<uint> m_oArenaDefenceHeros;
    public List<ArenaBattleInfo> m_oArenaBattleInfoList;

    public ArenaDBData()
        : base()
    {
        m_dwArenaWinCount = 0;
        m_dwArenaRank = 0;
        m_dwLastArenaRank = 0;
        m_dwMaxRank = 0;
        m_dwRaiseRank = 0;
        m_oArenaDefenceHeros = new List<uint>();
        m_oArenaBattleInfoList = new List<ArenaBattleInfo>();
    }
    
    public override void Clear()
    {
        m_dwArenaWinCount = 0;
        m_dwArenaRank = 0;
        m_dwLastArenaRank = 0;
        m_dwMaxRank = 0;
        m_dwRaiseRank = 0;
        m_oArenaDefenceHeros.Clear();
        m_oArenaBattleInfoList.Clear();
    }

    public override CData CreateData()
    {
        return new ArenaDBData();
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
        COctetsStream oKStream = (COctetsStream)os;

    	oKStream.Marshal(m_dwArenaWinCount);
    	oKStream.Marshal(m_dwArenaRank);
    	oKStream.Marshal(m_dwLastArenaRank);
    	oKStream.Marshal(m_dwMaxRank);
    	oKStream.Marshal(m_dwRaiseRank);
        oKStream.Marshal(m_oArenaDefenceHeros);
        oKStream.Marshal(m_oArenaBattleInfoList);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

    	oKStream.UnMarshal(ref m_dwArenaWinCount);
    	oKStream.UnMarshal(ref m_dwArenaRank);
    	oKStream.UnMarshal(ref m_dwLastArenaRank);
    	oKStream.UnMarshal(ref m_dwMaxRank);
    	oKStream.UnMarshal(ref m_dwRaiseRank);
        oKStream.UnMarshal(m_oArenaDefenceHeros);
        oKStream.UnMarshal(m_oArenaBattleInfoList);
        return os;
    }
}

/*
 * Holds one row of per-level player configuration: the level, the experience needed to level up, a
 * TiLi value and a friend count limit. Marshal and UnMarshal move these four fields through the
 * stream in the same order, and Clone copies the row by round-tripping it through a new
 * COctetsStream.
 */
using System;
using OBBENOR;
public class PlayerLevelTableCfg : CData
{
    public UInt16 m_wPlayerLevel = 0;
    public UInt32 m_dwLevelUpExp = 0;
    public UInt16 m_wTiLi = 0;
    public UInt16 m_wFriendCountLimit = 0;
    public PlayerLevelTableCfg()
    {
        m_wPlayerLevel = 0;
        m_dwLevelUpExp = 0;
        m_wTiLi = 0;
        m_wFriendCountLimit = 0;
    }

    public override void Clear()
    {
        m_wPlayerLevel = 0;
        m_dwLevelUpExp = 0;
        m_wTiLi = 0;
        m_wFriendCountLimit = 0;
    }
    
    public override CData CreateData()
    {
        return new PlayerLevelTableCfg();
    }
    
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData roData = CreateData();
        os.Marshal(this);
        os.UnMarshal(roData);
        
        return roData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.Marshal(m_wPlayerLevel);
        os.Marshal(m_dwLevelUpExp);
        os.Marshal(m_wTiLi);
        os.Marshal(m_wFriendCountLimit);
        return os;
    }
    
    /// <summary>
    /// Fields are read in Marshal's order (level, exp, TiLi, friend limit), so the two methods must
    /// change together.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref m_wPlayerLevel);
        os.UnMarshal(ref m_dwLevelUpExp);
        os.UnMarshal(ref m_wTiLi);
        os.UnMarshal(ref m_wFriendCountLimit);
        return os;
    }
    
}

/*
 * Holds one configuration row: an enemy-head level, an enemy-head count, a map identifier, a boss
 * identifier, contribution and experience amounts, and a drop identifier. Marshal and UnMarshal
 * handle the seven fields in one shared order, and Clone copies the row through a new
 * COctetsStream into an instance from CreateData.
 */
using System;
using OBBENOR;

public class EnemyHeadConfig : CData {
    public byte                m_btEnemyHeadLevel;
    public UInt16              m_wEnemyHeadCount;
    public UInt16              m_wMapID;
    public UInt32              m_dwBossID;
    public UInt32              m_dwGuildContribution;
    public UInt32              m_dwGuildExp;
    public UInt32              m_dwDefendBossDropID;

    /// <summary>
    /// Constructor and Clear both zero every field and should be kept in step.
    /// </summary>
    public EnemyHeadConfig()
    {
        m_btEnemyHeadLevel = 0;
        m_wEnemyHeadCount = 0;
        m_wMapID = 0;
        m_dwBossID = 0;
        m_dwGuildContribution = 0;
        m_dwGuildExp = 0;
        m_dwDefendBossDropID = 0;
    }

    public override void Clear()
    {
        m_btEnemyHeadLevel = 0;
        m_wEnemyHeadCount = 0;
        m_wMapID = 0;
        m_dwBossID = 0;
        m_dwGuildContribution = 0;
        m_dwGuildExp = 0;
        m_dwDefendBossDropID = 0;
    }

    public override CData CreateData()
    {
        return new EnemyHeadConfig();
    }

    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oEnemyHeadConfig = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oEnemyHeadConfig);
        return oEnemyHeadConfig;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        // The write order is one byte, two UInt16 values, then four UInt32 values; UnMarshal must
        // follow it exactly.
        oCStream.Marshal(m_btEnemyHeadLevel);
        oCStream.Marshal(m_wEnemyHeadCount);
        oCStream.Marshal(m_wMapID);
        oCStream.Marshal(m_dwBossID);
        oCStream.Marshal(m_dwGuildContribution);
        oCStream.Marshal(m_dwGuildExp);
        oCStream.Marshal(m_dwDefendBossDropID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        // Swapping reads of the same type, such as the count and the map identifier, misplaces
        // values with no error.
        oCStream.UnMarshal(ref m_btEnemyHeadLevel);
        oCStream.UnMarshal(ref m_wEnemyHeadCount);
        oCStream.UnMarshal(ref m_wMapID);
        oCStream.UnMarshal(ref m_dwBossID);
        oCStream.UnMarshal(ref m_dwGuildContribution);
        oCStream.UnMarshal(ref m_dwGuildExp);
        oCStream.UnMarshal(ref m_dwDefendBossDropID);
        return os;
    }
}

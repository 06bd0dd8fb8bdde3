/*
 * Holds one configuration row: a day-of-week byte, a boss identifier, contribution and experience
 * amounts, a special reward drop identifier, a special experience amount and a queue configuration
 * identifier. Marshal and UnMarshal walk the eight fields in one shared order, and Clone copies
 * the row through a new COctetsStream into an instance from CreateData.
 */
using System;
using OBBENOR;

public class DefendKaiFengConfig : CData 
{
    /// <summary>
    /// The day value is a byte and its range is not checked here.
    /// </summary>
    public byte                m_btDayOfWeek;
    public UInt32              m_dwBossID;
    public UInt32              m_dwGuildContribution;
    public UInt32              m_dwExtraContribution;
    public UInt32              m_dwGuildExp;
    public UInt32              m_dwSpecialRewardDropID;
    public UInt32              m_dwSpecialGuildExp;
    public UInt32              m_dwQueueCfgID;
    /// <summary>
    /// Constructor and Clear both set every field to zero and should be kept in step.
    /// </summary>
    public DefendKaiFengConfig()
    {
        m_btDayOfWeek = 0;
        m_dwBossID = 0;
        m_dwGuildContribution = 0;
        m_dwExtraContribution = 0;
        m_dwGuildExp = 0;
        m_dwSpecialRewardDropID = 0;
        m_dwSpecialGuildExp = 0;
        m_dwQueueCfgID = 0;
    }

    public override void Clear()
    {
        m_btDayOfWeek = 0;
        m_dwBossID = 0;
        m_dwGuildContribution = 0;
        m_dwExtraContribution = 0;
        m_dwGuildExp = 0;
        m_dwSpecialRewardDropID = 0;
        m_dwSpecialGuildExp = 0;
        m_dwQueueCfgID = 0;
    }

    public override CData CreateData()
    {
        return new DefendKaiFengConfig();
    }

    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oDefendKaiFengConfig = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oDefendKaiFengConfig);
        return oDefendKaiFengConfig;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        // The byte is written first, then seven UInt32 values.
        oCStream.Marshal(m_btDayOfWeek);
        oCStream.Marshal(m_dwBossID);
        oCStream.Marshal(m_dwGuildContribution);
        oCStream.Marshal(m_dwExtraContribution);
        oCStream.Marshal(m_dwGuildExp);
        oCStream.Marshal(m_dwSpecialRewardDropID);
        oCStream.Marshal(m_dwSpecialGuildExp);
        oCStream.Marshal(m_dwQueueCfgID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        // Because the seven UInt32 fields share a type, reading them in a different order than
        // Marshal writes raises no error and only puts values in the wrong fields.
        oCStream.UnMarshal(ref m_btDayOfWeek);
        oCStream.UnMarshal(ref m_dwBossID);
        oCStream.UnMarshal(ref m_dwGuildContribution);
        oCStream.UnMarshal(ref m_dwExtraContribution);
        oCStream.UnMarshal(ref m_dwGuildExp);
        oCStream.UnMarshal(ref m_dwSpecialRewardDropID);
        oCStream.UnMarshal(ref m_dwSpecialGuildExp);
        oCStream.UnMarshal(ref m_dwQueueCfgID);
        return os;
    }
}

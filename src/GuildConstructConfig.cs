/*
 * Holds one guild construct option as a serializable record: an enum type plus five unsigned
 * values for progress, contribution, money cost, YuanBao cost and guild experience. The
 * constructor and Clear set identical defaults. Marshal writes the six fields in declaration order
 * and UnMarshal reads them back in that same order, so the two must be edited together.
 */
using OBBENOR;

public class GuildConstructConfig : CData
{
    public EGuildConstructType m_eType;
    public uint m_dwProgress;
    public uint m_dwGuildContribution;
    public uint m_dwCostMoney;
    public uint m_dwCostYuanBao;
    public uint m_dwGuildExp;

    public GuildConstructConfig()
    {
        m_eType = EGuildConstructType.ECCT_NORMAL;
        m_dwProgress = 0;
        m_dwGuildContribution = 0;
        m_dwCostMoney = 0;
        m_dwCostYuanBao = 0;
        m_dwGuildExp = 0;
    }

    public override void Clear()
    {
        m_eType = EGuildConstructType.ECCT_NORMAL;
        m_dwProgress = 0;
        m_dwGuildContribution = 0;
        m_dwCostMoney = 0;
        m_dwCostYuanBao = 0;
        m_dwGuildExp = 0;
    }

    public override CData CreateData()
    {
        return new GuildConstructConfig();
    }

    public override CData Clone()
    {
        // Copies by a round trip: this object is written into a fresh stream and then read into a
        // new instance from CreateData. Any field that Marshal does not write is lost in the copy.
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal((CData)this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.Marshal(m_eType);
        os.Marshal(m_dwProgress);
        os.Marshal(m_dwGuildContribution);
        os.Marshal(m_dwCostMoney);
        os.Marshal(m_dwCostYuanBao);
        os.Marshal(m_dwGuildExp);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_eType);
        os.UnMarshal(ref m_dwProgress);
        os.UnMarshal(ref m_dwGuildContribution);
        os.UnMarshal(ref m_dwCostMoney);
        os.UnMarshal(ref m_dwCostYuanBao);
        os.UnMarshal(ref m_dwGuildExp);

        return os;
    }

}

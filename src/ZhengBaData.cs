/*
 * A serializable record of five counters that writes and reads its fields in one fixed order, and
 * copies itself by serializing into a fresh stream and reading back into a new instance.
 */
using OBBENOR;

public class ZhengBaData : CData
{
    public ushort m_wRemainTimes;
    public ushort m_wBuyCount;
    public uint m_dwDayAllDamage;
    public uint m_dwDayMaxDamage;
    public ushort m_wBonusAttackLimit;

    public ZhengBaData()
    {
        m_wRemainTimes = 0;
        m_wBuyCount = 0;
        m_dwDayAllDamage = 0;
        m_dwDayMaxDamage = 0;
        m_wBonusAttackLimit = 0;
    }

    public override void Clear()
    {
        m_wRemainTimes = 0;
        m_wBuyCount = 0;
        m_dwDayAllDamage = 0;
        m_dwDayMaxDamage = 0;
        m_wBonusAttackLimit = 0;
    }

    public override CData CreateData()
    {
        return new ZhengBaData();
    }

    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData oData = CreateData();
        // Clone is a round trip: Marshal writes this object and UnMarshal fills the new one, so
        // both methods must list the fields in the same order and with the same types.
        oStream.Marshal(this);
        oStream.UnMarshal(oData);
        return oData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // This field order defines the wire layout, so a new field must be added at the same place
        // in UnMarshal, as well as in Clear and the constructor.
        os.Marshal(m_wRemainTimes);
        os.Marshal(m_wBuyCount);
        os.Marshal(m_dwDayAllDamage);
        os.Marshal(m_dwDayMaxDamage);
        os.Marshal(m_wBonusAttackLimit);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_wRemainTimes);
        os.UnMarshal(ref m_wBuyCount);
        os.UnMarshal(ref m_dwDayAllDamage);
        os.UnMarshal(ref m_dwDayMaxDamage);
        os.UnMarshal(ref m_wBonusAttackLimit);
        return os;
    }
}

/*
 * Holds one item's static configuration: id, item and hero type, name, quality, icons, sell price,
 * display weight, a loss parameter and a description. Marshal and UnMarshal list the eleven fields
 * in the same order, and any added field must take the same position in both. Clone depends on
 * that match to copy an instance.
 */
using System;
using OBBENOR;

public class ItemConf : CData
{
    public uint m_dwItemID;
    public EItemType m_eItemType;
    public EHeroType m_eHeroType;
    public string m_strItemName;
    public Byte m_btQuality;
    public uint m_dwQualityIconID;
    public uint m_dwSellPrice;
    public UInt16 m_wShowWeight;
    public uint m_dwLossParam;
    public uint m_dwIconID;
    public string m_strDescription;

    public ItemConf()
    {
        m_dwItemID = 0;
        // Enums start at their NONE and INVALIDE values and strings at String.Empty rather than
        // null; Clear restores exactly these values.
        m_eItemType = EItemType.ITEMTYPE_NONE;
        m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_strItemName = String.Empty;
        m_btQuality = 0;
        m_dwQualityIconID = 0;
        m_dwSellPrice = 0;
        m_wShowWeight = 0;
        m_dwLossParam = 0;
        m_dwIconID = 0;
        m_strDescription = String.Empty;
    }

    public override void Clear()
    {
        m_dwItemID = 0;
        m_eItemType = EItemType.ITEMTYPE_NONE;
        m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_strItemName = String.Empty;
        m_btQuality = 0;
        m_dwQualityIconID = 0;
        m_dwSellPrice = 0;
        m_wShowWeight = 0;
        m_dwLossParam = 0;
        m_dwIconID = 0;
        m_strDescription = String.Empty;
    }

    public override CData CreateData()
    {
        return new ItemConf();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData rt = CreateData();

        os.Marshal(this);
        os.UnMarshal(rt);
        return rt;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // This explicit cast throws InvalidCastException if the stream passed in is some other
        // IOctetsStream implementation.
        COctetsStream cos = (COctetsStream)os;
        os.Marshal(m_dwItemID);
        // Enums and strings are written through the COctetsStream overloads, which is why the cast
        // is needed; the numeric fields go through the interface directly.
        cos.Marshal(m_eItemType);
        cos.Marshal(m_eHeroType);
        cos.Marshal(m_strItemName);
        os.Marshal(m_btQuality);
        os.Marshal(m_dwQualityIconID);
        os.Marshal(m_dwSellPrice);
        os.Marshal(m_wShowWeight);
        os.Marshal(m_dwLossParam);
        os.Marshal(m_dwIconID);
        cos.Marshal(m_strDescription);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        os.UnMarshal(ref m_dwItemID);
        cos.UnMarshal(ref m_eItemType);
        cos.UnMarshal(ref m_eHeroType);
        os.UnMarshal(ref m_strItemName);
        os.UnMarshal(ref m_btQuality);
        os.UnMarshal(ref m_dwQualityIconID);
        os.UnMarshal(ref m_dwSellPrice);
        os.UnMarshal(ref m_wShowWeight);
        os.UnMarshal(ref m_dwLossParam);
        os.UnMarshal(ref m_dwIconID);
        os.UnMarshal(ref m_strDescription);
        return os;
    }
}

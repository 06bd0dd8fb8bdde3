/*
 * Holds one EnChouCfg configuration record: a byte ID, an int count, cost and EEnChouType lists, a
 * level count with a separate level-limit list, seven ushort map-ID lists, tip strings, a sweep
 * level-limit list, a ushort VIP value and a second EEnChouType list. Every field goes through a
 * COctetsStream in declaration order, and Clone copies by writing into a new stream and reading
 * into a fresh instance.
 */
using System.Collections.Generic;
using OBBENOR;

public class EnChouCfg : CData
{
    public byte m_btID;
    public int m_nEnChouTimes;
    public List<uint> m_oChangeTypeYuanBaoCost;
    public List<EEnChouType> m_oWeekOpenType;
    /// <summary>
    /// This count is stored and serialized on its own; nothing here derives it from m_oLevelLimit
    /// or keeps the two in step.
    /// </summary>
    public int m_nLevelCount;
    public List<int> m_oLevelLimit;
    /// <summary>
    /// The seven map-ID lists that follow are written and read one after another in declaration
    /// order, so any new list has to be added at the same position in both Marshal and UnMarshal.
    /// </summary>
    public List<ushort> m_oYYLMapID;
    public List<ushort> m_oCMMapID;
    public List<ushort> m_oDNMapID;
    public List<ushort> m_oTHDMapID;
    public List<ushort> m_oSZZTMapID;
    public List<ushort> m_oBWZQMapID;
    public List<ushort> m_oNZQTMapID;
    public List<string> m_oHeroSelectTips;

    public List<ushort> m_oSaoDangLevelLimit;
    public ushort m_wSaoDangVip;
    public List<EEnChouType> m_oFirstOpenType;

    public EnChouCfg()
    {
        m_btID = 0 ;
        m_nEnChouTimes = 0 ;
        // Every list is allocated here because Clear and UnMarshal work on the existing instances
        // and do not replace them.
        m_oChangeTypeYuanBaoCost = new List<uint>();
        m_oWeekOpenType = new List<EEnChouType>();
        m_nLevelCount = 0 ;
        m_oLevelLimit = new List<int>();
        m_oYYLMapID = new List<ushort>();
        m_oCMMapID = new List<ushort>();
        m_oDNMapID = new List<ushort>();
        m_oTHDMapID = new List<ushort>();
        m_oSZZTMapID = new List<ushort>();
        m_oBWZQMapID = new List<ushort>();
        m_oNZQTMapID = new List<ushort>();
        m_oHeroSelectTips = new List<string>();
        m_oSaoDangLevelLimit = new List<ushort>();
        m_wSaoDangVip = 0 ;
        m_oFirstOpenType = new List<EEnChouType>();
    }

    /// <summary>
    /// Lists are emptied in place rather than reassigned, so outside references to them remain
    /// valid after Clear.
    /// </summary>
    public override void Clear()
    {
        m_btID = 0;
        m_nEnChouTimes = 0 ;
        m_oChangeTypeYuanBaoCost.Clear();
        m_oWeekOpenType.Clear();
        m_nLevelCount = 0 ;
        m_oLevelLimit.Clear();
        m_oYYLMapID.Clear();
        m_oCMMapID.Clear();
        m_oDNMapID.Clear();
        m_oTHDMapID.Clear();
        m_oSZZTMapID.Clear();
        m_oBWZQMapID.Clear();
        m_oNZQTMapID.Clear();
        m_oHeroSelectTips.Clear();
        m_oSaoDangLevelLimit.Clear();
        m_wSaoDangVip = 0;
        m_oFirstOpenType.Clear();
    }

    public override CData CreateData()
    {
        return new EnChouCfg();
    }

    public override CData Clone()
    {
        // The copy holds only what Marshal writes, since it is produced by a stream round trip
        // into a new object from CreateData.
        COctetsStream temp = new COctetsStream();
        CData clone = CreateData();
        temp.Marshal(this);
        temp.UnMarshal(clone);
        return clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The explicit cast throws InvalidCastException if any other IOctetsStream implementation
        // is passed in.
        COctetsStream temp = (COctetsStream)os;

        // The stream has no field tags, so this order is the format: it must match UnMarshal
        // exactly.
        temp.Marshal(m_btID);
        temp.Marshal(m_nEnChouTimes);
        temp.Marshal(m_oChangeTypeYuanBaoCost);
        temp.Marshal(m_oWeekOpenType);
        temp.Marshal(m_nLevelCount);
        temp.Marshal(m_oLevelLimit);
        temp.Marshal(m_oYYLMapID);
        temp.Marshal(m_oCMMapID);
        temp.Marshal(m_oDNMapID);
        temp.Marshal(m_oTHDMapID);
        temp.Marshal(m_oSZZTMapID);
        temp.Marshal(m_oBWZQMapID);
        temp.Marshal(m_oNZQTMapID);
        temp.Marshal(m_oHeroSelectTips);

        // The three sweep and first-open fields come last, after the tip strings, in both the
        // write and read sequences.
        temp.Marshal(m_oSaoDangLevelLimit);
        temp.Marshal(m_wSaoDangVip);
        temp.Marshal(m_oFirstOpenType);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream temp = (COctetsStream)os;

        temp.UnMarshal(ref m_btID);
        temp.UnMarshal(ref m_nEnChouTimes);
        // Lists are passed without ref so the stream fills the allocated instances; scalar fields
        // use ref so the read value is stored back into the field.
        temp.UnMarshal(m_oChangeTypeYuanBaoCost);
        temp.UnMarshal(m_oWeekOpenType);
        temp.UnMarshal(ref m_nLevelCount);
        temp.UnMarshal(m_oLevelLimit);
        temp.UnMarshal(m_oYYLMapID);
        temp.UnMarshal(m_oCMMapID);
        temp.UnMarshal(m_oDNMapID);
        temp.UnMarshal(m_oTHDMapID);
        temp.UnMarshal(m_oSZZTMapID);
        temp.UnMarshal(m_oBWZQMapID);
        temp.UnMarshal(m_oNZQTMapID);
        temp.UnMarshal(m_oHeroSelectTips);
        
        temp.UnMarshal(m_oSaoDangLevelLimit);
        temp.UnMarshal(ref m_wSaoDangVip);
        temp.UnMarshal(m_oFirstOpenType);
        return os;
    }
}

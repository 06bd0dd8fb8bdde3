/*
 * Holds one EnChouHeroCfg record: a byte ID, an EEnChouType, two level-range lists each paired
 * with a buff ID and buff level, and a boss ID. The fields move through a COctetsStream in
 * declaration order, and Clone copies by a round trip through a new stream.
 */
using System.Collections.Generic;
using OBBENOR;

public class EnChouHeroCfg : CData
{
    public byte m_btID;
    public EEnChouType m_eEnChouType;
    public List<uint> m_oLevel1; /* 等级区间 */
    public ushort m_wHighBuffID;/* 等级区间内的小怪BUFF */
    public ushort m_wHighBuffLevel;/* 等级区间小怪BUFF的等级 */

    public List<uint> m_oLevel2;/* 等级区间 */
    public ushort m_wLowBuffID;/* 等级区间内的小怪BUFF */
    public ushort m_wLowBuffLevel;/* 等级区间小怪BUFF的等级 */

    public uint m_dwBossID;

    public EnChouHeroCfg()
    {
        m_btID = 0;
        // EECT_YYL is the default type; both the constructor and Clear use it, so a cleared record
        // matches a new one.
        m_eEnChouType = EEnChouType.EECT_YYL;
        m_oLevel1 = new List<uint>();
        m_wHighBuffID = 0 ;
        m_wHighBuffLevel = 0 ;
        m_oLevel2 = new List<uint>();
        m_wLowBuffID = 0 ;
        m_wLowBuffLevel = 0 ;
        m_dwBossID = 0 ;
    }

    public override void Clear()
    {
        m_btID = 0;
        m_eEnChouType = EEnChouType.EECT_YYL; 
        m_oLevel1.Clear();
        m_wHighBuffID = 0 ;
        m_wHighBuffLevel = 0 ;
        m_oLevel2.Clear();
        m_wLowBuffID = 0 ;
        m_wLowBuffLevel = 0 ;
        m_dwBossID = 0 ;
    }

    public override CData CreateData()
    {
        return new EnChouHeroCfg();
    }

    public override CData Clone()
    {
        // Copying goes through Marshal and UnMarshal, so the clone carries exactly the nine
        // serialized fields.
        COctetsStream temp = new COctetsStream();
        CData clone = CreateData();
        temp.Marshal(this);
        temp.UnMarshal(clone);
        return clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream temp = (COctetsStream)os;

        temp.Marshal(m_btID);
        // The enum goes to the stream as a single value here and is read back through ref at the
        // same position in UnMarshal.
        temp.Marshal(m_eEnChouType);
        temp.Marshal(m_oLevel1);
        temp.Marshal(m_wHighBuffID);
        temp.Marshal(m_wHighBuffLevel);
        temp.Marshal(m_oLevel2);
        temp.Marshal(m_wLowBuffID);
        temp.Marshal(m_wLowBuffLevel);
        temp.Marshal(m_dwBossID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream temp = (COctetsStream)os;

        // The read order mirrors Marshal: the first range list with its two buff values, then the
        // second, then the boss ID.
        temp.UnMarshal(ref m_btID);
        temp.UnMarshal(ref m_eEnChouType);
        temp.UnMarshal(m_oLevel1);
        temp.UnMarshal(ref m_wHighBuffID);
        temp.UnMarshal(ref m_wHighBuffLevel);
        temp.UnMarshal(m_oLevel2);
        temp.UnMarshal(ref m_wLowBuffID);
        temp.UnMarshal(ref m_wLowBuffLevel);
        temp.UnMarshal(ref m_dwBossID);
        return os;
    }
}

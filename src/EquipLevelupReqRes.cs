/*
 * Holds the reply to an equipment level-up request: an error code, the resulting level, the
 * level-up count, the Baoji count and the saved gold. The reset state is ECRC_SUCCESS with every
 * number at zero. Marshal and UnMarshal handle the five fields in the same order, and Clone relies
 * on that when it copies through a new stream.
 */
using System;

using OBBENOR;

public class EquipLevelupReqRes : CData
{
    public ECliRetCode m_eErrCode;
    public UInt16 m_wEquipLevel;
    public UInt16 m_wLevelUpCount;
    public UInt16 m_wBaojiCount;
    /// <summary>
    /// Signed int, unlike the unsigned 16-bit counters above it.
    /// </summary>
    public int m_nSaveGold;

    public EquipLevelupReqRes()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wEquipLevel = 0;
        m_wLevelUpCount = 0;
        m_wBaojiCount = 0;
        m_nSaveGold = 0;
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wEquipLevel = 0;
        m_wLevelUpCount = 0;
        m_wBaojiCount = 0;
        m_nSaveGold = 0;
    }

    public override CData CreateData()
    {
        return new EquipLevelupReqRes();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cl = CreateData();

        os.Marshal(this);
        os.UnMarshal(cl);
        return cl;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.Marshal(m_eErrCode);
        cos.Marshal(m_wEquipLevel);
        cos.Marshal(m_wLevelUpCount);
        cos.Marshal(m_wBaojiCount);
        cos.Marshal(m_nSaveGold);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        // Reads must match Marshal's order exactly, because a mismatch shifts every later field.
        cos.UnMarshal(ref m_eErrCode);
        cos.UnMarshal(ref m_wEquipLevel);
        cos.UnMarshal(ref m_wLevelUpCount);
        cos.UnMarshal(ref m_wBaojiCount);
        cos.UnMarshal(ref m_nSaveGold);
        return os;
    }
}

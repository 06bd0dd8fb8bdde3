/*
 * Holds the reply to a refining request: an error code, an equipment ID, an experience value and
 * an evolution flag. Construction and Clear reset it to ECRC_SUCCESS, zeros and false. Marshal
 * writes the four fields in declaration order and UnMarshal reads them back in that order. Clone
 * copies by writing this object to a new stream and reading it into a fresh instance.
 */
using System;

using OBBENOR;

public class EquipRefiningReqRes : CData
{
    public ECliRetCode m_eErrCode;
    public UInt32 m_dwEquipID;
    public UInt32 m_dwEquipExp;
    public bool m_bEvolutionSuccess;

    public EquipRefiningReqRes()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwEquipID = 0;
        m_dwEquipExp = 0;
        m_bEvolutionSuccess = false;
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwEquipID = 0;
        m_dwEquipExp = 0;
        m_bEvolutionSuccess = false;
    }

    public override CData CreateData()
    {
        return new EquipRefiningReqRes();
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
        cos.Marshal(m_dwEquipID);
        cos.Marshal(m_dwEquipExp);
        cos.Marshal(m_bEvolutionSuccess);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_eErrCode);
        cos.UnMarshal(ref m_dwEquipID);
        cos.UnMarshal(ref m_dwEquipExp);
        cos.UnMarshal(ref m_bEvolutionSuccess);
        return os;
    }
}

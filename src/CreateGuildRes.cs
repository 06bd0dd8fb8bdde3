/*
 * Result body for guild creation, carrying one ECliRetCode written and read by Marshal and
 * UnMarshal; Clone copies it through a new COctetsStream.
 */
using OBBENOR;

public class CreateGuildRes : CData 
{
    public ECliRetCode          m_eResult;
    /// <summary>
    /// Defaults to ECRC_SUCCESS, so a new or cleared result reports success until another value is
    /// set.
    /// </summary>
    public CreateGuildRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new CreateGuildRes();
    }

    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oCreateGuildRes = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oCreateGuildRes);
        return oCreateGuildRes;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.Marshal(m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.UnMarshal(ref m_eResult);
        return os;
    }
}

/*
 * Request body for creating a collection, holding a name and a public flag. Marshal writes the
 * name then the flag, UnMarshal reads them in that order, and Clone copies through a new
 * COctetsStream.
 */
using OBBENOR;

public class CreateCollectionArg : CData 
{
    public string              m_strCollectionName;
    public bool                m_bIsPublic;
    /// <summary>
    /// A new or cleared request has an empty name and is not public.
    /// </summary>
    public CreateCollectionArg()
    {
        m_strCollectionName = string.Empty;
        m_bIsPublic = false;
    }

    public override void Clear()
    {
        m_strCollectionName = string.Empty;
        m_bIsPublic = false;
    }

    public override CData CreateData()
    {
        return new CreateCollectionArg();
    }

    /// <summary>
    /// The copy is a new instance filled only from what Marshal writes.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oCreateCollectionArg = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oCreateCollectionArg);
        return oCreateCollectionArg;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.Marshal(m_strCollectionName);
        oCStream.Marshal(m_bIsPublic);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.UnMarshal(ref m_strCollectionName);
        oCStream.UnMarshal(ref m_bIsPublic);
        return os;
    }
}

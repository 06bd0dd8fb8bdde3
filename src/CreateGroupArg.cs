/*
 * Request body for creating a group, with a name and a public flag. Marshal writes the name then
 * the flag, UnMarshal reads them in the same order, and Clone copies through a new COctetsStream.
 */
using OBBENOR;

public class CreateGroupArg : CData 
{
    public string              m_strGroupName;
    public bool                m_bIsPublic;
    /// <summary>
    /// A new or cleared request has an empty name and the flag set to false.
    /// </summary>
    public CreateGroupArg()
    {
        m_strGroupName = string.Empty;
        m_bIsPublic = false;
    }

    public override void Clear()
    {
        m_strGroupName = string.Empty;
        m_bIsPublic = false;
    }

    public override CData CreateData()
    {
        return new CreateGroupArg();
    }

    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oCreateGroupArg = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oCreateGroupArg);
        return oCreateGroupArg;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.Marshal(m_strGroupName);
        oCStream.Marshal(m_bIsPublic);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        // The string must be read before the bool, matching the write order in Marshal.
        oCStream.UnMarshal(ref m_strGroupName);
        oCStream.UnMarshal(ref m_bIsPublic);
        return os;
    }
}

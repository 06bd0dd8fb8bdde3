/*
 * Request body for creating a guild that wraps a single GuildCreateData object. Marshal and
 * UnMarshal pass that nested object to the stream, and Clone copies the whole request through a
 * new COctetsStream.
 */
using OBBENOR;

public class CreateGuildArg : CData 
{
    public GuildCreateData     m_oGuildCreateData;
    public CreateGuildArg()
    {
        m_oGuildCreateData = new GuildCreateData();
    }

    /// <summary>
    /// Resets the nested object in place rather than replacing it, so the same instance stays
    /// referenced.
    /// </summary>
    public override void Clear()
    {
        m_oGuildCreateData.Clear();
    }

    public override CData CreateData()
    {
        return new CreateGuildArg();
    }

    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oCreateGuildArg = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oCreateGuildArg);
        return oCreateGuildArg;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.Marshal(m_oGuildCreateData);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        // Reads into the existing nested object without ref, so it relies on the constructor
        // having created it.
        oCStream.UnMarshal(m_oGuildCreateData);
        return os;
    }
}

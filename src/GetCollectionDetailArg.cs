/*
 * Request body that names one collection by a ulong identifier, written and read by Marshal and
 * UnMarshal; Clone copies it through a new COctetsStream.
 */
using OBBENOR;

public class GetCollectionDetailArg : CData 
{
    public ulong              m_qwCollectionID;
    /// <summary>
    /// The identifier starts at zero, and Clear sets it back to zero.
    /// </summary>
    public GetCollectionDetailArg()
    {
        m_qwCollectionID = 0UL;
    }

    public override void Clear()
    {
        m_qwCollectionID = 0UL;
    }

    public override CData CreateData()
    {
        return new GetCollectionDetailArg();
    }

    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oGetCollectionDetailArg = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oGetCollectionDetailArg);
        return oGetCollectionDetailArg;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.Marshal(m_qwCollectionID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.UnMarshal(ref m_qwCollectionID);
        return os;
    }
}

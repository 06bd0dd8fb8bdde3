/*
 * Response body with a result code, a leader identifier, a collection name and a list of
 * CollectionClientMember entries. Marshal writes these in that order and UnMarshal reads them back
 * the same way, with the list handled as a whole by the stream. Clone copies the response through
 * a new COctetsStream into an instance from CreateData.
 */
using System.Collections.Generic;
using OBBENOR;

public class GetCollectionDetailRes : CData 
{
    public ECliRetCode              m_eResult;
    public ulong                    m_qwLeaderID;
    public string                   m_strCollectionName;
    public List<CollectionClientMember> m_oCollectionMembers;
    /// <summary>
    /// Creates the member list here, because UnMarshal fills the existing list and needs it to be
    /// non-null.
    /// </summary>
    public GetCollectionDetailRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_qwLeaderID = 0UL;
        m_strCollectionName = string.Empty;
        m_oCollectionMembers = new List<CollectionClientMember>();
    }

    /// <summary>
    /// Empties the member list but keeps the same list object, so code holding a reference to it
    /// sees it empty.
    /// </summary>
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_qwLeaderID = 0UL;
        m_strCollectionName = string.Empty;
        m_oCollectionMembers.Clear();
    }

    public override CData CreateData()
    {
        return new GetCollectionDetailRes();
    }

    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oGetCollectionDetailRes = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oGetCollectionDetailRes);
        return oGetCollectionDetailRes;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.Marshal(m_eResult);
        oCStream.Marshal(m_qwLeaderID);
        oCStream.Marshal(m_strCollectionName);
        oCStream.Marshal(m_oCollectionMembers);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.UnMarshal(ref m_eResult);
        oCStream.UnMarshal(ref m_qwLeaderID);
        oCStream.UnMarshal(ref m_strCollectionName);
        // Passes the list without ref, so the stream fills the list this object already owns
        // rather than replacing it.
        oCStream.UnMarshal(m_oCollectionMembers);
        return os;
    }
}

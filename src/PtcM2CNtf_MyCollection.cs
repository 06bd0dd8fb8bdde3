/*
 * Carries the client's collection data: a leader ID, a collection name and a member list. Marshal
 * writes these fields to a COctetsStream in that order, and UnMarshal reads them back in the same
 * order. Process hands all three fields to the guard object's UpdateMyGGroupInfo. Clone makes its
 * copy by marshalling into a fresh stream and unmarshalling into a new instance from CreateData.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcM2CNtf_MyCollection : CProtocol
{
    public const uint PROTOCOL_TYPE = 680;

    public ulong m_qwLeaderID;
    public string m_strCollectionName;
    public List<CollectionClientMember> m_oMembers;

    public PtcM2CNtf_MyCollection()
        : base(PROTOCOL_TYPE)
    {
        m_qwLeaderID = 0;
        m_strCollectionName = string.Empty;
        m_oMembers = new List<CollectionClientMember>();
    }

    public override void Clear()
    {
        m_qwLeaderID = 0;
        m_strCollectionName = string.Empty;
        // Empties the list in place rather than replacing it, so any other holder of this list
        // reference sees it emptied too.
        m_oMembers.Clear();
    }
    public override CData CreateData()
    {
        return new PtcM2CNtf_MyCollection();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData other = this.CreateData();

        os.Marshal(this);
        os.UnMarshal(other);
        return other;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream MarshalStream = (COctetsStream)os;
        // The field order here must match UnMarshal exactly: leader ID, then name, then members.
        MarshalStream.Marshal(this.m_qwLeaderID);
        MarshalStream.Marshal(this.m_strCollectionName);
        MarshalStream.Marshal(this.m_oMembers);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        UnMarshalStream.UnMarshal(ref this.m_qwLeaderID);
        UnMarshalStream.UnMarshal(ref this.m_strCollectionName);
        // The list is passed without ref, so the members that are read land in the list this
        // object already owns.
        UnMarshalStream.UnMarshal(this.m_oMembers);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pMyCore = (CCore)pNetworkCallBack;

        // The explicit cast above throws for a callback of another type, so this test only skips a
        // null callback.
        if (null != pMyCore)
        {
            pMyCore.GetGuard().UpdateMyGGroupInfo(m_qwLeaderID, m_strCollectionName, m_oMembers);
        }

    }
}

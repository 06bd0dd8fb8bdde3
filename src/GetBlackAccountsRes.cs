/*
 * Carries a list of ClientFriendNode entries for black-listed accounts. The list exists from
 * construction and Clear only empties it, because UnMarshal reads into the existing list instead
 * of creating one. Clone copies through a new stream into a fresh instance whose list starts
 * empty.
 */
using System.Collections.Generic;

using OBBENOR;

public class GetBlackAccountsRes : CData
{
    public List<ClientFriendNode> m_oBlackAccountList;

    public GetBlackAccountsRes()
    {
        m_oBlackAccountList = new List<ClientFriendNode>();
    }

    public override void Clear()
    {
        m_oBlackAccountList.Clear();
    }

    public override CData CreateData()
    {
        return new GetBlackAccountsRes();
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
        cos.Marshal(m_oBlackAccountList);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        cos.UnMarshal(m_oBlackAccountList);
        return os;
    }
}

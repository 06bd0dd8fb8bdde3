/*
 * Returns a list of ClientFriendNode entries, one per applier, serialised as a single list on a
 * COctetsStream. The constructor creates the list and Clear only empties it, because UnMarshal
 * fills the existing list instead of assigning a new one. Clone copies into a fresh instance whose
 * list starts empty.
 */
using System.Collections.Generic;

using OBBENOR;

public class GetAppliersRes : CData
{
    public List<ClientFriendNode> m_oApplierList;

    public GetAppliersRes()
    {
        m_oApplierList = new List<ClientFriendNode>();
    }

    public override void Clear()
    {
        m_oApplierList.Clear();
    }

    public override CData CreateData()
    {
        return new GetAppliersRes();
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
        cos.Marshal(m_oApplierList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        cos.UnMarshal(m_oApplierList);

        return os;
    }
}

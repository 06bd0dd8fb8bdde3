/*
 * Another request body with no fields. Construction and Clear do nothing, Marshal and UnMarshal
 * neither write nor read, and Clone just produces a new instance through a stream round trip. Only
 * a COctetsStream argument gets past the casts.
 */
using OBBENOR;

public class GetFriendsArg : CData
{
    public GetFriendsArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetFriendsArg();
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
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        return os;
    }
}

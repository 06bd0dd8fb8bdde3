/*
 * A request body with no fields. Marshal writes nothing and UnMarshal reads nothing, so the
 * message content is empty and Clone returns a new, equally empty instance. Passing any stream
 * other than a COctetsStream still fails at the cast.
 */
using OBBENOR;

public class GetBlackAccountsArg : CData
{ 
    public GetBlackAccountsArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetBlackAccountsArg();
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

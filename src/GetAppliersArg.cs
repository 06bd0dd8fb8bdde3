/*
 * An empty request body. It has no fields, so Marshal and UnMarshal leave the stream untouched and
 * Clone simply yields a new empty instance. The casts still throw if the stream is not a
 * COctetsStream.
 */
using OBBENOR;

public class GetAppliersArg : CData
{ 
    public GetAppliersArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetAppliersArg();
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

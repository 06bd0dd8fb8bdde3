/*
 * Request body with no fields; Marshal and UnMarshal add and consume nothing, and Clone returns a
 * fresh default instance.
 */
using OBBENOR;

public class GetCollectionListArg : CData 
{
    public GetCollectionListArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetCollectionListArg();
    }

    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oGetCollectionListArg = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oGetCollectionListArg);
        return oGetCollectionListArg;
    }

    /// <summary>
    /// With no fields, only the cast runs before the stream is returned unchanged.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        return os;
    }
}

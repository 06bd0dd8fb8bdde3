/*
 * A message type with no fields: Marshal and UnMarshal read and write nothing, so its encoded form
 * is empty and Clone just yields a new instance.
 */
using OBBENOR;

public class BuyTiLiReqArg : CData
{


    public BuyTiLiReqArg()
    {
    }

    public override void Clear()
    {
        return;
    }

    public override CData CreateData()
    {
        return new BuyTiLiReqArg();
    }


    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData clone = CreateData();
        oStream.Marshal( this );
        oStream.UnMarshal( clone );
        return clone;
    }


    public override IOctetsStream Marshal( IOctetsStream os )
    {
        // The cast still throws InvalidCastException if os is not a COctetsStream.
        COctetsStream oStream = (COctetsStream)os;
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        return os;
    }


}

/*
 * Request body with no fields, so its stream form is empty. Clone passes it through a new
 * COctetsStream and returns a fresh default instance.
 */
using OBBENOR;

public class DefendKaiFengMatchArg : CData 
{
    public DefendKaiFengMatchArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new DefendKaiFengMatchArg();
    }

    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oDefendKaiFengMatchArg = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oDefendKaiFengMatchArg);
        return oDefendKaiFengMatchArg;
    }

    /// <summary>
    /// Writes nothing, so the message body adds no bytes to the stream.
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

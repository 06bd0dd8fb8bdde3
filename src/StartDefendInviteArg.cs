/*
 * Declares a CData payload with no fields. Marshal and UnMarshal write and read nothing, and Clone
 * returns a new empty instance by way of a stream round trip.
 */
using OBBENOR;
using GameCore;

public class StartDefendInviteArg : CData
{

    public StartDefendInviteArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new StartDefendInviteArg();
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
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Nothing is read, yet the cast still throws for a stream that is not a COctetsStream.
        COctetsStream UnMarshalStream = (COctetsStream)os;
        return os;
    }
}

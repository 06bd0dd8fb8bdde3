/// <summary>
/// Request message with no fields of its own. Marshal and UnMarshal write and read nothing, so one
/// instance differs from another only by its type. Clone still makes its copy by marshalling this
/// into a fresh COctetsStream and unmarshalling that stream into a new instance.
/// </summary>
public class PtcC2MReq_GetTeamSetting : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 247;
    public PtcC2MReq_GetTeamSetting()
        : base(PROTOCOL_TYPE)
    {

    }

    public override void Clear()
    {

    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2MReq_GetTeamSetting();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    // Tmarshal
    #region Marshal/UnMarshal

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        // The cast throws InvalidCastException for any stream that is not a COctetsStream, even
        // though nothing is written afterwards.
        COctetsStream octetsStream = (COctetsStream)os;
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        return os;
    }
    #endregion Marshal/UnMarshal

}

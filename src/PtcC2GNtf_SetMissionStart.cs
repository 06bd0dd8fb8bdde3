/*
 * Message with no payload: Marshal and UnMarshal move nothing, so only PROTOCOL_TYPE 690
 * identifies it, and Clone yields a fresh empty instance.
 */
using OBBENOR;
using GameCore;

public class PtcC2GNtf_SetMissionStart : OBBENOR.CProtocol
{

    public PtcC2GNtf_SetMissionStart() : base(PROTOCOL_TYPE)
    {
    }
    public override void Clear()
    {
    }
    /// <summary>
    /// Overrides the base IsCanCache query to answer true for this message type.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GNtf_SetMissionStart();
    }
    public override CData Clone()
    {
        COctetsStream s = new COctetsStream();
        CData n = CreateData();

        s.Marshal(this);
        s.UnMarshal(n);
        return n;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        return os;
    }
    public const uint PROTOCOL_TYPE = 690;
}

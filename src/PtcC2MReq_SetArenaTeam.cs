/*
 * Defines message type 349, whose body is one list of uint values written and read through
 * COctetsStream. It has the same layout as PtcM2CAck_SetArenaTeam, type 350, whose Process applies
 * such a list to ArenaMgr.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcC2MReq_SetArenaTeam : CProtocol
{
    public const uint PROTOCOL_TYPE = 349;

    /// <summary>
    /// Built once in the constructor. Clear empties it and UnMarshal fills it in place, so callers
    /// holding this reference see the new contents.
    /// </summary>
    public List<uint> m_oArenaTeam;

    public PtcC2MReq_SetArenaTeam()
        : base(349)
    {
        m_oArenaTeam = new List<uint>();
    }
    
    public override void Clear()
    {
        m_oArenaTeam.Clear();
    }

    public override CData CreateData()
    {
        return new PtcC2MReq_SetArenaTeam();
    }

    public override CData Clone()
    {
        COctetsStream oKStream = new COctetsStream();
        CData poData = CreateData();
        oKStream.Marshal(this);
        oKStream.UnMarshal(poData);
        return poData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.Marshal(m_oArenaTeam);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.UnMarshal(m_oArenaTeam);
        return os;
    }
}

/*
 * Carries a list of TeamApplyInfo entries under PROTOCOL_TYPE 259. Marshal writes the whole list
 * and UnMarshal reads entries into the existing list object. It does not override IsCanCache.
 * Process is overridden with an empty body, so receiving it changes no state here and skips the
 * base Process.
 */
using System;
using System.Collections.Generic;

public class PtcM2CNtf_TeamApplyList : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 259;
    public List<TeamApplyInfo> m_oApplyList;
    public PtcM2CNtf_TeamApplyList()
        : base(PROTOCOL_TYPE)
    {
        m_oApplyList = new List<TeamApplyInfo>();
    }

    public override void Clear()
    {
        // Empties the list but keeps the same List instance that UnMarshal later fills.
        m_oApplyList.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CNtf_TeamApplyList();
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
        COctetsStream octetsStream = (COctetsStream)os;
        octetsStream.Marshal(this.m_oApplyList);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        // Passed without ref, so the reader works on this existing list and cannot swap in a new
        // one.
        octetsStream.UnMarshal(this.m_oApplyList);
        return os;
    }
    #endregion Marshal/UnMarshal

    // Tprocess
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
    }
}

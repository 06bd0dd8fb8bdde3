/*
 * Carries a ushort current activity and a byte box-receive value, serialised in that order.
 * Process passes both to TaskBag.UpdateBoxActivity. The same pair, in the same order, also ends
 * the TaskBagDBData layout.
 */
using OBBENOR;
using GameCore;
using UnityEngine;

public class PtcG2CNtf_UpdateBoxActivity : CProtocol
{
    public const uint PROTOCOL_TYPE = 529;
    public ushort m_wCurActivity;

    /// <summary>
    /// As a byte, this field holds values from 0 to 255 only.
    /// </summary>
    public byte m_btBoxReceive;

    public PtcG2CNtf_UpdateBoxActivity()
        : base(PROTOCOL_TYPE)
    {
        m_wCurActivity = 0;
            m_btBoxReceive = 0;
    }

    public override void Clear()
    {
        m_wCurActivity = 0;
            m_btBoxReceive = 0;
    }

    public override bool IsCanCache() { return true;  }
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateBoxActivity();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;

        pos.Marshal(m_wCurActivity);

        pos.Marshal(m_btBoxReceive);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;

        pos.UnMarshal(ref m_wCurActivity);

        pos.UnMarshal(ref m_btBoxReceive);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // Unlike the task state and task list handlers, this one refreshes no notices and posts no
        // dispatcher message.
        pCore.Account.TaskBag.UpdateBoxActivity(m_wCurActivity, m_btBoxReceive);
    }

}

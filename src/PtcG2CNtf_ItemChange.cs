/*
 * A network notification that carries two lists of ItemChangeInfo, additions and deletions, and
 * passes protocol type 158 to the base constructor. Marshal and UnMarshal handle the add list
 * before the delete list. Process passes the whole message on to the core.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_ItemChange : CProtocol
{
    public const uint PROTOCOL_TYPE = 158;
    public List<ItemChangeInfo> m_oItemAdd;
    public List<ItemChangeInfo> m_oItemDel;

    public PtcG2CNtf_ItemChange()
        : base(PROTOCOL_TYPE)
    {
        m_oItemAdd = new List<ItemChangeInfo>();
        m_oItemDel = new List<ItemChangeInfo>();
    }

    public override void Clear()
    {
        m_oItemAdd.Clear();
        m_oItemDel.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_ItemChange();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData rt = CreateData();

        os.Marshal(this);
        os.UnMarshal(rt);
        return rt;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        cos.Marshal(m_oItemAdd);
        cos.Marshal(m_oItemDel);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        cos.UnMarshal(m_oItemAdd);
        cos.UnMarshal(m_oItemDel);
        return os;
    }

    /// <summary>
    /// Casts the callback to CCore, so any other INetworkCallBack throws InvalidCastException here;
    /// OnItemBagChange receives the message first, and NoticeProcessor.OnItemChange runs after it.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        ((CCore)pNetworkCallBack).OnItemBagChange(this);
        ((CCore)pNetworkCallBack).NoticeProcessor.OnItemChange();
    }
}

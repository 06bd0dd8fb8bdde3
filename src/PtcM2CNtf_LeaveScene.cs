/*
 * Tells the client to leave a scene. The message carries a callback flag, a map ID and a scene ID,
 * marshalled in that order, and Process forwards them to CCore.OnLeaveScene together with the
 * player's account ID. Clone copies the message by passing it through a stream.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 离开场景
/// </summary>
public class PtcM2CNtf_LeaveScene : CProtocol
{
    public const uint PROTOCOL_TYPE = 509;

    //是否需要Callback
    public bool m_bNeedCallBack;

    //地图ID
    public ushort m_wMapID;

    //场景ID
    public ulong m_qwSceneID;
    public PtcM2CNtf_LeaveScene()
        : base(509)
    {
        // A fresh or cleared instance has no callback request and zero IDs.
        this.m_bNeedCallBack = false;
        this.m_wMapID = 0;
        this.m_qwSceneID = 0;

    }

    public override void Clear()
    {
        this.m_bNeedCallBack = false;
        this.m_wMapID = 0;
        this.m_qwSceneID = 0;

    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_LeaveScene();
    }

    public override CData Clone()
    {
        COctetsStream _os_ = new COctetsStream();
        CData ret = CreateData();

        _os_.Marshal(this);
        _os_.UnMarshal(ret);

        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        // The wire order is bool, ushort, ulong, and UnMarshal mirrors it exactly.
        _os_.Marshal(this.m_bNeedCallBack);
        _os_.Marshal(this.m_wMapID);
        _os_.Marshal(this.m_qwSceneID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.UnMarshal(ref this.m_bNeedCallBack);
        _os_.UnMarshal(ref this.m_wMapID);
        _os_.UnMarshal(ref this.m_qwSceneID);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // OnLeaveScene takes the arguments in a different order from the wire: scene ID, map ID,
        // the player's own account ID, a fixed true and then the callback flag.
        CCore _pCore = (CCore)pNetworkCallBack;
        ((CCore)pNetworkCallBack).OnLeaveScene(this.m_qwSceneID, m_wMapID, _pCore.Account.GetAccountID(), true, m_bNeedCallBack);


    }


}

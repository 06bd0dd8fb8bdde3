/// <summary>
/// 获取玩家好友列表
/// </summary>
public class RpcC2MReq_GetFriends : OBBENOR.CRpc
{

    /// <summary>
    /// Kept equal to the literal 231 in the base call only by hand.
    /// </summary>
    public const uint PROTOCOL_TYPE = 231;

    public RpcC2MReq_GetFriends()
        :
        base(231, new GetFriendsArg(), new GetFriendsRes())
    {

    }

    /// <summary>
    /// Static, so shared by every instance, and assigning it changes the value all of them report
    /// through GetTimeOut.
    /// </summary>
    public static uint sm_dwTimeout = 5000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetFriendsArg roArg, GetFriendsRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetFriends";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        // Returns a new instance per call, each with its own new GetFriendsArg and GetFriendsRes.
        return new RpcC2MReq_GetFriends();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetFriendsArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetFriendsArg, roRes as GetFriendsRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // Casts with as, so a reply that is not a GetFriendsRes becomes null and the typed OnReply
        // then throws on m_oFriendList.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetFriendsArg, roRes as GetFriendsRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetFriendsArg roArg, GetFriendsRes roRes)
    {
        // Throws InvalidCastException if the callback is not a GameCore.CCore, and the friend list
        // is passed on without any result-code check.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        core.FriendProcessor.LoadFriends(roRes.m_oFriendList);
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetFriendsArg roArg)
    {

    }
}

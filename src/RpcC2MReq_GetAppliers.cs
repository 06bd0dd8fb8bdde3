/// <summary>
/// 获取申请列表
/// </summary>
public class RpcC2MReq_GetAppliers : OBBENOR.CRpc
{

    public const uint PROTOCOL_TYPE = 309;

    public RpcC2MReq_GetAppliers()
        :
        base(309, new GetAppliersArg(), new GetAppliersRes())
    {

    }

    /// <summary>
    /// Static and not readonly, so one value is shared by every instance and a runtime assignment
    /// changes what GetTimeOut returns for all of them.
    /// </summary>
    public static uint sm_dwTimeout = 5000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAppliersArg roArg, GetAppliersRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetAppliers";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        return new RpcC2MReq_GetAppliers();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetAppliersArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetAppliersArg, roRes as GetAppliersRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // An as cast yields null rather than throwing, and the typed OnReply reads
        // roRes.m_oApplierList, so a reply that is not a GetAppliersRes fails there.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetAppliersArg, roRes as GetAppliersRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAppliersArg roArg, GetAppliersRes roRes)
    {
        // Hard cast throws InvalidCastException for any callback that is not a GameCore.CCore, and
        // the list is loaded without checking a result code.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        core.FriendProcessor.LoadApplier(roRes.m_oApplierList);

        
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAppliersArg roArg)
    {

    }
}

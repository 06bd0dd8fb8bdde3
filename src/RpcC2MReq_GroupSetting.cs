/*
 * Sends changes to group settings. The constructor gives the base class protocol 596 and new
 * argument and result objects. The untyped overrides cast these down with as and forward them to
 * the typed overloads. IsCanCache is overridden to return true. The typed reply and timeout
 * handlers only cast the callback to CCore and use nothing from the response.
 */
using GameCore;

public class RpcC2MReq_GroupSetting : OBBENOR.CRpc
{
	//内容
	//修改帮派资料
	public const uint PROTOCOL_TYPE = 596u;
	public RpcC2MReq_GroupSetting()
		: base(596u, new GroupSettingArg(), new GroupSettingRes()) { }
	/// <summary>
	/// 30*1000 is 30,000; static, so one value serves every instance.
	/// </summary>
	public static uint sm_dwTimeout = 30*1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupSettingArg roArg, GroupSettingRes roRes) { }
	/// <summary>
	/// Always true, with no dependence on the argument.
	/// </summary>
	public override bool IsCanCache() { return true;}
	public override string GetName() { return "RpcC2MReq_GroupSetting"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GroupSetting(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GroupSettingArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GroupSettingArg, roRes as GroupSettingRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GroupSettingArg, roRes as GroupSettingRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupSettingArg roArg, GroupSettingRes roRes)
    {
        // Hard cast: a non-CCore callback throws InvalidCastException instead of yielding null.
        CCore core = (CCore)pNetworkCallBack;
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupSettingArg roArg)
	{
		CCore core = (CCore)pNetworkCallBack;
	}

}

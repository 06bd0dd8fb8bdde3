/*
 * Binds protocol type 387 to a guild-setting request (icon ID, access type, minimum member level
 * and ad text) and its result. On reply, a success code first makes the guild processor apply the
 * requested settings through OnSettingChange. Then, whatever the code, a
 * CChangeGuildSettingReturnMessage with the code and the same four request values is posted to the
 * message dispatcher.
 */
using OBBENOR;

public class RpcC2MReq_ChangeGuildSetting : CRpc
{
    public const uint PROTOCOL_TYPE = 387;

	public RpcC2MReq_ChangeGuildSetting() :base(PROTOCOL_TYPE ,new ChangeGuildSettingArg() ,new ChangeGuildSettingRes())
	{	
	}

	public static uint sm_dwTimeout = 3600000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildSettingArg roArg, ChangeGuildSettingRes roRes)
	{


	}

	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_ChangeGuildSetting";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_ChangeGuildSetting();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildSettingArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildSettingArg, roRes as ChangeGuildSettingRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildSettingArg, roRes as ChangeGuildSettingRes);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildSettingArg roArg, ChangeGuildSettingRes roRes)
	{
		GameCore.CCore oCore = pNetworkCallBack as GameCore.CCore;

		// Only ECRC_SUCCESS applies the settings through OnSettingChange; any other code skips
		// that call but still falls through to the message below.
		if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			oCore.GuildProcessor.OnSettingChange(
				roArg.m_dwIconID
				, roArg.m_eAccessType
				, roArg.m_dwMinMemberLevel
				, roArg.m_strAd
				);
		}

		// The message is built from roArg, not roRes, so it carries the requested values even when
		// the code is not a success.
		core.guild.CChangeGuildSettingReturnMessage oMsg = new core.guild.CChangeGuildSettingReturnMessage(
			roRes.m_eResult
			, roArg.m_dwIconID
			, roArg.m_eAccessType
			, roArg.m_dwMinMemberLevel
			, roArg.m_strAd
			);
		oCore.MessageDispatcher.PostMessage(oMsg);

	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildSettingArg roArg)
	{
	}
}

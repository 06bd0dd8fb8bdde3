/*
 * Binds protocol type 224 to a GM-info search request and its result, and on reply prints one
 * combined listing through the client callback's OnPrintDebugMessage. Entries returned by the
 * server come first, each followed by its server names. Client-side commands that GmMgr.Find
 * matches on the same search string follow, numbered on from where the server list stopped. This
 * class does not override IsCanCache, so it keeps whatever CRpc returns.
 */
using System.Collections.Generic;
using System.Text;


using OBBENOR;

public class RpcC2MReq_FindGMInfo : CRpc
{
    public const uint PROTOCOL_TYPE = 224;

	public RpcC2MReq_FindGMInfo() :base(PROTOCOL_TYPE ,new FindGMInfoArg() ,new FindGMInfoRes())
	{	
	}

	public static uint sm_dwTimeout = 5000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, FindGMInfoArg roArg, FindGMInfoRes roRes)
	{


	}

	public override string GetName()
	{
		return "RpcC2MReq_FindGMInfo";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_FindGMInfo();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as FindGMInfoArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as FindGMInfoArg, roRes as FindGMInfoRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as FindGMInfoArg, roRes as FindGMInfoRes);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, FindGMInfoArg roArg, FindGMInfoRes roRes)
	{
		GameCore.CCore oCore = pNetworkCallBack as GameCore.CCore;

		// This is declared outside the loop so that afterwards it equals the server entry count,
		// and the client loop continues numbering from there; for example, three server entries
		// are numbered 0 to 2 and client entries start at 3.
		int dwIndex = 0;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (dwIndex = 0; dwIndex < roRes.m_oVecGMInfo.Count; dwIndex++)
		{
			GMInfo oGMInfo = roRes.m_oVecGMInfo[dwIndex];
			string strPrintMsg = dwIndex.ToString() + ": " + oGMInfo.m_strCommandName + "(" + oGMInfo.m_strCommandFormat + ") Server(";

			int dwTmpIndex = 0;
			foreach (string strServerName in oGMInfo.m_oSetServerName)
			{
				// The separator goes before every name except the first, so names a and b print as
				// Server(a, b) and an empty set prints as Server().
				if (dwTmpIndex > 0)
				{
					strPrintMsg += ", ";
				}
				strPrintMsg += strServerName;
				dwTmpIndex++;
			}
			strPrintMsg += ")";
			sb.Append(strPrintMsg);
			sb.Append("\n");
		}

		List<CGMFunc> objClientGMList = oCore.GmProcessor.GmMgr.Find(roArg.m_strFind);
		for (int dwClientIndex = 0; dwClientIndex < objClientGMList.Count; dwClientIndex++)
		{
			CGMFunc oGMFunc = objClientGMList[dwClientIndex];
			string strPrintMsg = dwIndex.ToString() + ": " + oGMFunc.GetGMFuncName() + "(" + oGMFunc.GetCommandFormat() + ") Client";
			sb.Append(strPrintMsg);
			sb.Append("\n");

			dwIndex++;
		}

		oCore.ClientCallBack.OnPrintDebugMessage(sb.ToString());
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, FindGMInfoArg roArg)
	{
	}
}

/*
 * Handles the reply to protocol 218. On success it looks up the task's config and marks the task
 * ended in the task bag, but only for a daily task. It then refreshes four notice groups. Every
 * reply, failed or not, ends with a TaskDrawPrizeResultMsg carrying the task ID and error code.
 * The CData overrides downcast and forward to typed overloads.
 */
using System;

public class RpcC2GReq_DrawTaskPrize : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 218;
	public RpcC2GReq_DrawTaskPrize()
		: base(PROTOCOL_TYPE, new DrawTaskReqArg(), new DrawTaskReqRes())
	{
	}

	public static UInt32 sm_dwTimeout = 5000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, DrawTaskReqArg roArg, DrawTaskReqRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_DrawTaskPrize";
	}

	public override UInt32 GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override OBBENOR.CRpc Create()
	{
		return new RpcC2GReq_DrawTaskPrize();
	}

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as DrawTaskReqArg);
	}

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as DrawTaskReqArg, roRes as DrawTaskReqRes);
	}

	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as DrawTaskReqArg, roRes as DrawTaskReqRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, DrawTaskReqArg roArg, DrawTaskReqRes roRes)
	{
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            TaskTableCfg taskCfg = core.TableMgr.TaskTable.GetTaskTableCfg(roArg.m_wTaskID);
            // A task ID with no config is handled like a non-daily task: there is no state change,
            // but the notices below still refresh. Other task types are not moved to
            // TASK_STATE_END here.
            if (taskCfg != null && taskCfg.m_eTaskType == ETaskType.TASK_TYPE_DAILY)
            {
                core.Account.TaskBag.OnTaskStateChange(roArg.m_wTaskID, ETaskState.TASK_STATE_END);
            }
            // These run after the state change, so each notice sees the ended daily task.
            core.NoticeProcessor.UpdateMainTaskNotice();
            core.NoticeProcessor.UpdateDailyTaskNotice();
            core.NoticeProcessor.UpdateActivityNotice();
            core.NoticeProcessor.UpdateLimitTimeLevelUpNotice();
        }
        GameCore.TaskDrawPrizeResultMsg msg = new GameCore.TaskDrawPrizeResultMsg(roArg.m_wTaskID, roRes.m_eErrCode);
        // This is posted after the notices and on failure too, so listeners get the error code
        // directly.
        core.MessageDispatcher.PostMessage(msg);
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, DrawTaskReqArg roArg)
	{
	}

}

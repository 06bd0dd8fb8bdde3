/*
 * Console command "TimerInfo": takes no arguments and logs the text forms of the core's timer
 * manager and AI controller at info level.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_TimerInfo : CGMFunc
{

    public GM_TimerInfo()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "TimerInfo";
    }
        
    protected override bool _ParseParam()
    {
        return true;
    }
        
    protected override void _DefineParam()
    {
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pCore = pUserData as CCore;

        // The timer manager is logged first, then the AI controller, each under its own heading.
        string content = pCore.TimerMgr.ToString();
        // "{0}" is replaced by content, so the log line is a heading followed by the manager's
        // text on the next lines.
        CLogProcessor.Instance().LOG_INF("\nTimeInfo:\n{0}", content);

        content = pCore.AiController.ToString();
        CLogProcessor.Instance().LOG_INF("\nAiInfo:\n{0}", content);

        // Returns true; the output goes only to the log, not to strReturnMessage.
        return true;
    }

}

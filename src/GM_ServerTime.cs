/*
 * Console command "ServerTime" with no parameters: it writes the core's rough current server date
 * and time to the info log, formatted by DateTime.ToString in the current culture. The reply stays
 * empty.
 */
using System;
using GameCore;

public class GM_ServerTime : OBBENOR.CGMFunc
{
    public GM_ServerTime()
    {
    }
    public override string GetGMFuncName()
    {
        return "ServerTime";
    }
    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;

        DateTime sval = pCore.GetRoughCurrentServerDateTime();
        OBBENOR.CLogProcessor.Instance().LOG_INF("{0}", sval.ToString());
        return true;
    }
}

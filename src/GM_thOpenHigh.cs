/*
 * Console command "thOpenHigh": takes no arguments and calls OpenHigh on the core's TaoHua
 * processor, logging a line if it reports failure.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_thOpenHigh : CGMFunc
{

    public GM_thOpenHigh()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "thOpenHigh";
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

        // pUserData must be a CCore, or the next line throws.
        CCore pCore = pUserData as CCore;
        TaoHuaProcessor pr = pCore.GetTaoHua();
        // A false result is only logged as "OpenHigh fail"; it does not change the command's
        // outcome.
        if (!pr.OpenHigh())
        {
            CLogProcessor.Instance().LOG_INF("OpenHigh fail");
        }
        // Returns true whether or not OpenHigh succeeded, so the log is the only sign of failure.
        return true;
    }

}

/*
 * GM command "StopNpc" with no parameters that flips the path manager's IsStopAllNpc flag. Each
 * call inverts the current value, so two calls bring the flag back to where it started.
 */
using OBBENOR;
using GameCore;
using core.unit;

public class GM_StopNpc : CGMFunc
{
    public GM_StopNpc()
        : base()
    {
    }

    override public string GetGMFuncName()
    {
        return "StopNpc";
    }

    override protected bool _ParseParam()
    {
        return true;
    }

    override protected void _DefineParam()
    {
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        core.PathMgr.IsStopAllNpc = !core.PathMgr.IsStopAllNpc;

        return true;
    }
}

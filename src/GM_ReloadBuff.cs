/*
 * Console command "ReloadBuff" with no parameters: it reloads the buff manager and puts
 * "ReloadBuff OK" or "ReloadBuff Fail" in the reply, while the command itself returns true either
 * way.
 */
using GameCore;

public class GM_ReloadBuff : OBBENOR.CGMFunc
{
    public GM_ReloadBuff()
    {
    }
    public override string GetGMFuncName()
    {
        return "ReloadBuff";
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
        CCore pCore = pUserData as CCore;
        bool ret = pCore.BuffManager.Reload();
        strReturnMessage = string.Format("ReloadBuff {0}", ret ? "OK" : "Fail");
        return true;
    }
}

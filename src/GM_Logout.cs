/*
 * Console command "Logout" with no parameters: it asks the core to log out, and the command's
 * result is exactly what Logout returns. The reply stays empty.
 */
using GameCore;

public class GM_Logout : OBBENOR.CGMFunc
{
    public GM_Logout()
    {
    }
    public override string GetGMFuncName()
    {
        return "Logout";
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
        return pCore.Logout();
    }
}

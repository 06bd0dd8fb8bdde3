/*
 * Console command "Leave" with no parameters: it asks the core to leave the current scene, and the
 * command's result is exactly what LeaveScene returns. The reply stays empty.
 */
using GameCore;

public class GM_Leave : OBBENOR.CGMFunc
{
    public GM_Leave()
    {
    }
    public override string GetGMFuncName()
    {
        return "Leave";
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
        return pCore.LeaveScene();
    }
}

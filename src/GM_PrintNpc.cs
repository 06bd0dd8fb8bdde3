/*
 * Console command "PrintNpc" with no parameters: it has the current scene print all of its NPCs.
 * It returns false when the core has no scene, and the reply is empty in both cases.
 */
using GameCore;

public class GM_PrintNpc : OBBENOR.CGMFunc
{
    public GM_PrintNpc()
    {
    }
    public override string GetGMFuncName()
    {
        return "PrintNpc";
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
        if (pCore.Scene == null)
        {
            return false;
        }
        pCore.Scene.PrintAllNpc();
        return true;
    }
}

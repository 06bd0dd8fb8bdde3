/*
 * Console command "ResetTowers" with no parameters: it calls ResetHundredsTowers on the core's
 * HundredsTowers object and returns true with an empty reply.
 */
using GameCore;

public class GM_ResetTowers : OBBENOR.CGMFunc
{
    public GM_ResetTowers()
    {
    }
    public override string GetGMFuncName()
    {
        return "ResetTowers";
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

        pCore.GetHundredsTowers().ResetHundredsTowers();

        return true;
    }
}

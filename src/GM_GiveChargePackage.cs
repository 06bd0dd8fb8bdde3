/*
 * Console command "GiveChargePackage" with no parameters: it calls GiveChargePackage on the
 * current account and returns true with an empty reply, whatever that call does.
 */
using GameCore;

public class GM_GiveChargePackage : OBBENOR.CGMFunc
{
    public GM_GiveChargePackage()
    {
    }
    public override string GetGMFuncName()
    {
        return "GiveChargePackage";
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
        pCore.Account.GiveChargePackage();

        return true;
    }
}

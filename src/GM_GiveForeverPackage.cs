/*
 * Console command "GiveForeverPackage" with no parameters: it asks the account whether the forever
 * card and the month card can be used, then calls GiveForeverCardPackage and returns true with an
 * empty reply.
 */
using GameCore;

public class GM_GiveForeverPackage : OBBENOR.CGMFunc
{
    public GM_GiveForeverPackage()
    {
    }
    public override string GetGMFuncName()
    {
        return "GiveForeverPackage";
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

        pCore.Account.CanUseForeverCard();
        pCore.Account.CanUseMonthCard();

        pCore.Account.GiveForeverCardPackage();

        return true;
    }
}

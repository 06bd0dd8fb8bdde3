/*
 * Console command "DianJin": takes no parameters and calls four DianJinProcessor methods in turn,
 * ending with DianJin(1). The results of the first three calls are discarded.
 */
using GameCore;
using OBBENOR;

public class GM_DianJin : CGMFunc
{
    public GM_DianJin()
    {
    }

    public override string GetGMFuncName()
    {
        return "DianJin";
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

        CCore pkCore = (CCore)pUserData;

        // The arguments 1 and 3 are fixed constants, so no user input reaches these calls.
        pkCore.DianJinProcessor.GetDianJinGoldCount(1);
        pkCore.DianJinProcessor.GetDianJinSpendYuanBaoCount(3);
        pkCore.DianJinProcessor.GetMaxDianJinCount();
        pkCore.DianJinProcessor.DianJin(1);

        return true;
    }
}

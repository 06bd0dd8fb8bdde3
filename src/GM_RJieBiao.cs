/*
 * Console command "RJieBiao" with no parameters: it has the core's YaBiao processor call
 * RequestNewJieBiao and returns true with an empty reply, so the outcome of that request is not
 * reported here.
 */
using GameCore;

public class GM_RJieBiao : OBBENOR.CGMFunc
{
    public GM_RJieBiao()
    {
    }
    public override string GetGMFuncName()
    {
        return "RJieBiao";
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
        YaBiaoProcessor _YaBiaoProcessor = pCore.GetYaBiao();

        _YaBiaoProcessor.RequestNewJieBiao();
        return true;
    }
}

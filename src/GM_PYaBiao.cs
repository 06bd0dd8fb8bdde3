/*
 * Console command "PYaBiao" with no parameters: it calls debug on the core's YaBiao processor and
 * returns true with an empty reply, so nothing that debug produces goes into the reply.
 */
using GameCore;

public class GM_PYaBiao : OBBENOR.CGMFunc
{
    public GM_PYaBiao()
    {
    }
    public override string GetGMFuncName()
    {
        return "PYaBiao";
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

        _YaBiaoProcessor.debug();
        return true;
    }
}

/*
 * GM command "SJieBiao" that declares and parses no parameters. When executed, it takes the
 * YaBiaoProcessor from the CCore passed as user data and calls StartJieBiao. Its own result is
 * always true.
 */
using OBBENOR;
using GameCore;
using core.unit;

public class GM_SJieBiao : CGMFunc
{
    public GM_SJieBiao()
        : base()
    {
    }

    override public string GetGMFuncName()
    {
        return "SJieBiao";
    }

    override protected bool _ParseParam()
    {
        return true;
    }

    override protected void _DefineParam()
    {
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        YaBiaoProcessor yaBiao = core.GetYaBiao();

        yaBiao.StartJieBiao();

        return true;
    }
}

/*
 * GM command "thenter" with no parameters that asks the TaoHuaProcessor to enter TaoHua. If
 * EnterTaoHua returns false, it logs "enter fail" but the command still reports success.
 */
using OBBENOR;
using GameCore;

public class GM_thenter : CGMFunc
{
    public GM_thenter()
        : base()
    {
    }

    override public string GetGMFuncName()
    {
        return "thenter";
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

        TaoHuaProcessor taoHua = core.GetTaoHua();

        if (!taoHua.EnterTaoHua())
        {
            CLogProcessor.Instance().LOG_INF("enter fail");
        }

        return true;
    }
}

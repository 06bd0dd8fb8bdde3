/*
 * Console command "ChangeEnChou": takes no parameters and calls ChangeEnChouType on the core's
 * EnChouProcessor. It fails only when GetEnChou returns null.
 */
using GameCore;
using OBBENOR;

public class GM_ChangeEnChou : CGMFunc
{
    public GM_ChangeEnChou()
    {
    }

    public override string GetGMFuncName()
    {
        return "ChangeEnChou";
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
        EnChouProcessor pEnChou = pkCore.GetEnChou();
        if (pEnChou == null)
        {
            return false;
        }
        // Extra arguments are ignored, and this call's outcome is not checked.
        pEnChou.ChangeEnChouType();
        return true;
    }
}

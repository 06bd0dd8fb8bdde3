/*
 * Console command "CloseSS": takes no parameters, calls CloseSession on the core passed as user
 * data, and returns true. Unlike GM_Close, it does not call the core's Close.
 */
using GameCore;
using OBBENOR;


public class GM_CloseSS : CGMFunc
{
    public GM_CloseSS()
    {

    }


    public override string GetGMFuncName()
    {
        return "CloseSS";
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

        pkCore.CloseSession();



        return true;
    }
}

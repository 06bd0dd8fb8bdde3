/*
 * Console command "Close": takes no parameters, calls Close on the core passed as user data, and
 * returns true. GM_CloseSS is the counterpart that calls CloseSession instead.
 */
using GameCore;
using OBBENOR;


public class GM_Close : CGMFunc
{
    public GM_Close()
    {

    }


    public override string GetGMFuncName()
    {
        return "Close";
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

        pkCore.Close();



        return true;
    }
}

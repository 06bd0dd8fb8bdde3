using GameCore;

/// <summary>
/// Console command "ReoLoadCoreLua". It takes no parameters and runs the core's Lua entry script
/// corelua/init again, so edited core Lua takes effect without a restart.
/// </summary>
public class GM_ReoLoadCoreLua : OBBENOR.CGMFunc
{
    public GM_ReoLoadCoreLua()
    {
    }
    public override string GetGMFuncName()
    {
        return "ReoLoadCoreLua";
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
        bool ret = pCore.ClientCallBack.DoLuaFile("corelua/init");
        strReturnMessage = string.Format("ReoLoadCoreLua {0}", ret ? "OK" : "Fail");
        return true;
    }
}

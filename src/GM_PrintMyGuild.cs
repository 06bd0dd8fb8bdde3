using UnityEngine;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "PrintMyGuild": takes no arguments; the execute step shown only clears the
/// message and returns true.
/// </summary>
public class GM_PrintMyGuild : CGMFunc
{

    public GM_PrintMyGuild()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "PrintMyGuild";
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

        return true;
    }

}

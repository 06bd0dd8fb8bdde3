using UnityEngine;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "GetGuildListForApply": takes no arguments and asks for the list of guilds
/// open to apply to.
/// </summary>
public class GM_GetGuildListForApply : CGMFunc
{

    public GM_GetGuildListForApply()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "GetGuildListForApply";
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

        CCore pCore = pUserData as CCore;
        pCore.GuildProcessor.UpdateGuildListForApply();
        return true;
    }

}

using UnityEngine;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "GetGuildListForApply": takes no arguments and refreshes guild data from the
/// guild processor.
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
        // This calls UpdateGuildMsgList, the same call made by GetGuildMsgList.
        pCore.GuildProcessor.UpdateGuildMsgList();
        return true;
    }

}

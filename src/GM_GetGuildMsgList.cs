/*
 * Console command "GetGuildMsgList": takes no arguments and calls the guild processor's
 * UpdateGuildMsgList.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_GetGuildMsgList : CGMFunc
{

    public GM_GetGuildMsgList()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "GetGuildMsgList";
    }
        
    protected override bool _ParseParam()
    {
        // No parameters to read, so this always succeeds.
        return true;
    }
        
    /// <summary>
    /// Empty: the command declares no parameters.
    /// </summary>
    protected override void _DefineParam()
    {
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the call throws on null.
        CCore pCore = pUserData as CCore;
        pCore.GuildProcessor.UpdateGuildMsgList();
        // True once the update is requested.
        return true;
    }

}

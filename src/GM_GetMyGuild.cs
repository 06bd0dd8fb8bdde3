/*
 * Console command "GetMyGuild": takes no arguments and calls the guild processor's UpdateMyGuild.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_GetMyGuild : CGMFunc
{

    public GM_GetMyGuild()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "GetMyGuild";
    }
        
    protected override bool _ParseParam()
    {
        // No parameters, so parsing always succeeds.
        return true;
    }
        
    /// <summary>
    /// Empty because nothing is declared.
    /// </summary>
    protected override void _DefineParam()
    {
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws.
        CCore pCore = pUserData as CCore;
        pCore.GuildProcessor.UpdateMyGuild();
        // Returns true with an empty message.
        return true;
    }

}

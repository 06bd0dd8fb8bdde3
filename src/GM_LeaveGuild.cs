/*
 * Console command "LeaveGuild": takes no arguments and calls the guild processor's LeaveGuild.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_LeaveGuild : CGMFunc
{

    public GM_LeaveGuild()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "LeaveGuild";
    }
        
    protected override bool _ParseParam()
    {
        // No parameters, so parsing always succeeds.
        return true;
    }
        
    /// <summary>
    /// Empty since the command declares nothing.
    /// </summary>
    protected override void _DefineParam()
    {
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws.
        CCore pCore = pUserData as CCore;
        pCore.GuildProcessor.LeaveGuild();
        // Returns true with an empty message.
        return true;
    }

}

/*
 * Console command "GetApplyTeamList": takes no arguments and calls the relation processor's
 * GetApplyTeamList.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_GetApplyTeamList : CGMFunc
{

    public GM_GetApplyTeamList()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "GetApplyTeamList";
    }
        
    protected override bool _ParseParam()
    {
        // Nothing to read, so parsing cannot fail.
        return true;
    }
        
    /// <summary>
    /// Left empty because the command declares no parameters.
    /// </summary>
    protected override void _DefineParam()
    {
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws.
        CCore pCore = pUserData as CCore;
        pCore.RelationProcessor.GetApplyTeamList();
        // Returns true with an empty message.
        return true;
    }

}

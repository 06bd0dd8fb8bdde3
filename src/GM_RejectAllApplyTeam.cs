/*
 * Console command "RejectAllApplyTeam": takes no arguments and calls the relation processor's
 * RejectAllApply.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_RejectAllApplyTeam : CGMFunc
{

    public GM_RejectAllApplyTeam()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "RejectAllApplyTeam";
    }
        
    protected override bool _ParseParam()
    {
        // No parameters, so parsing cannot fail.
        return true;
    }
        
    /// <summary>
    /// Empty since nothing is declared.
    /// </summary>
    protected override void _DefineParam()
    {
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws.
        CCore pCore = pUserData as CCore;
        pCore.RelationProcessor.RejectAllApply();
        // Returns true with an empty message.
        return true;
    }

}

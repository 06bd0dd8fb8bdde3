/*
 * Console command "UpdateAppliers": takes no arguments and calls the friend processor's
 * UpdateAppliers.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_UpdateAppliers : CGMFunc
{

    public GM_UpdateAppliers()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "UpdateAppliers";
    }
        
    protected override bool _ParseParam()
    {
        // No parameters, so parsing always succeeds.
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
        pCore.FriendProcessor.UpdateAppliers();
        
        // Returns true with an empty message.
        return true;
    }

}

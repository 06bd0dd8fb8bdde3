/*
 * Console command "UpdateBlackAccounts": takes no arguments and calls the friend processor's
 * UpdateBlackList.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_UpdateBlackAccounts : CGMFunc
{

    public GM_UpdateBlackAccounts()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "UpdateBlackAccounts";
    }
        
    protected override bool _ParseParam()
    {
        // No parameters, so parsing always succeeds.
        return true;
    }
        
    /// <summary>
    /// Empty because the command declares nothing.
    /// </summary>
    protected override void _DefineParam()
    {
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws.
        CCore pCore = pUserData as CCore;
        pCore.FriendProcessor.UpdateBlackList();
        
        // Returns true with an empty message.
        return true;
    }

}

/*
 * Console command "UpdateFriends": takes no arguments and calls the friend processor's
 * UpdateFriends.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_UpdateFriends : CGMFunc
{

    public GM_UpdateFriends()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "UpdateFriends";
    }
        
    protected override bool _ParseParam()
    {
        // Nothing to parse, so this always returns true.
        return true;
    }
        
    /// <summary>
    /// Empty since no parameters are declared.
    /// </summary>
    protected override void _DefineParam()
    {
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws.
        CCore pCore = pUserData as CCore;
        pCore.FriendProcessor.UpdateFriends();
        
        // Returns true with an empty message.
        return true;
    }

}

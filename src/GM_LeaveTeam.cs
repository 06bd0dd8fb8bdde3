/*
 * Console command "LeaveTeam": takes no arguments and calls the relation processor's LeaveTeam.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_LeaveTeam : CGMFunc
{

    public GM_LeaveTeam()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "LeaveTeam";
    }
        
    protected override bool _ParseParam()
    {
        // Nothing to parse, so this always returns true.
        return true;
    }
        
    /// <summary>
    /// Empty because there are no parameters.
    /// </summary>
    protected override void _DefineParam()
    {
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the call throws on null.
        CCore pCore = pUserData as CCore;
        pCore.RelationProcessor.LeaveTeam();
        // True once LeaveTeam is called.
        return true;
    }

}

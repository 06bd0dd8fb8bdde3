/*
 * Console command "TeamInfo": takes no arguments and calls the relation processor's Print.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_TeamInfo : CGMFunc
{

    public GM_TeamInfo()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "TeamInfo";
    }
        
    protected override bool _ParseParam()
    {
        // No parameters, so parsing always succeeds.
        return true;
    }
        
    protected override void _DefineParam()
    {
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws.
        CCore pCore = pUserData as CCore;
        // Whatever Print writes goes out through Print itself; strReturnMessage stays empty.
        pCore.RelationProcessor.Print();

        // Returns true after printing.
        return true;
    }

}

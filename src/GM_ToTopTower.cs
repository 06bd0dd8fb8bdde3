/*
 * Console command "ToTopTower": takes no arguments and asks the hundreds-towers processor to move
 * to the top tower.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_ToTopTower : CGMFunc
{

    public GM_ToTopTower()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "ToTopTower";
    }
        
    protected override bool _ParseParam()
    {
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

        HundredsTowersProcessor processor = pCore.GetHundredsTowers();
        // Without a processor the command fails with an empty message.
        if (processor == null)
            return false;
        // Unlike most commands, the result comes straight from ToTheTopTower.
        return processor.ToTheTopTower();
    }

}

/*
 * Console command "WinScene": takes no arguments and calls OnWinCampaign on the current scene's
 * controller when that controller is a CRoomSceneController, whatever the map type.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_WinScene : CGMFunc
{

    public GM_WinScene()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "WinScene";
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

        CCore pCore = pUserData as CCore;
        // No scene means failure with an empty message.
        if (pCore.Scene == null)
            return false;

        CRoomSceneController controller = pCore.Scene.SceneController as CRoomSceneController;
        // Any controller of another type becomes null through "as", so the command fails here.
        if (controller == null)
            return false;

        // The same call WinCampaign makes, but reached without the map-type check.
        controller.OnWinCampaign();

        // True once OnWinCampaign has been called.
        return true;
    }

}

/*
 * Console command "WinCampaign": takes no arguments and, only inside a scene whose map type is
 * EMT_CAMPAIGN, calls the room scene controller's OnWinCampaign.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_WinCampaign : CGMFunc
{

    public GM_WinCampaign()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "WinCampaign";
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
        // The checks run in this order because each one reads the value the previous one proved is
        // there: the scene, then its map config, then the map type.
        if (pCore.Scene == null)
            return false;

        if (pCore.Scene.MapCfg == null) 
            return false;

        // Any map type other than EMT_CAMPAIGN makes the command fail without touching the
        // controller.
        if (pCore.Scene.MapCfg.MapType != EMapType.EMT_CAMPAIGN)
            return false;

        CRoomSceneController controller = pCore.Scene.SceneController as CRoomSceneController;
        // Reached only after all three checks pass.
        controller.OnWinCampaign();

        // Returns true with an empty message.
        return true;
    }

}

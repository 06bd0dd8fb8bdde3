/*
 * Console command "FinishMission": takes no parameters and returns whatever the core's campaign
 * FinishMission call returns, so the caller sees that call's success or failure directly.
 */
using GameCore;
using OBBENOR;

public class GM_FinishMission : CGMFunc
{
    public GM_FinishMission()
    {

    }

    public override string GetGMFuncName()
    {
        return "FinishMission";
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
        CCore pkCore = (CCore)pUserData;
        return pkCore.GetCampaign().FinishMission();
    }
}

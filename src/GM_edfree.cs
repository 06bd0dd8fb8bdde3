using GameCore;
using OBBENOR;


/// <summary>
/// Console command "edfree": takes no parameters and ends the free charge that "Stfree" started on
/// my current hero.
/// </summary>
public class GM_edfree : CGMFunc
{
    public GM_edfree()
    {

    }

    public override string GetGMFuncName()
    {
        return "edfree";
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

        CCore pkCore = pUserData as CCore;
        CUnit hero = pkCore.Account.CurHero as CUnit;
        if (hero == null)
        {
            return false;
        }

        hero.UnitAiMgr.StopSkillCharge();
        return true;
    }
}

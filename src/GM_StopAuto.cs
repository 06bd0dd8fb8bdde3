/*
 * GM command "StopAuto", the counterpart of StartAuto, that stops auto play on the current
 * account's hero. It returns false when no hero is set and true once StopAutoPlay has been called.
 */
using OBBENOR;
using GameCore;

public class GM_StopAuto : CGMFunc
{
    private bool m_bOnlyGen;

    public GM_StopAuto() : base()
    {
        m_bOnlyGen = false;
    }

    override public string GetGMFuncName()
    {
        return "StopAuto";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_bOnlyGen);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("bool", "m_bOnlyGen");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        CUnit hero = core.Account.CurHero;
        if (hero == null)
        {
            return false;
        }

        hero.UnitAiMgr.StopAutoPlay();

        return true;
    }
}

/*
 * Console command "HideMe [flag]": it tells the current hero's AI manager to hide the hero in the
 * scene or to show it again.
 */
using System;
using GameCore;
using core.unit;

public class GM_HideMe : OBBENOR.CGMFunc
{
    private int m_nIdx;

    public GM_HideMe()
    {
        m_nIdx = 0;
    }
    public override string GetGMFuncName()
    {
        return "HideMe";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nIdx);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nIdx");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        CUnit hero = pCore.Account.CurHero;
        if (hero == null)
        {
            return false;
        }

        int bHide = 0;
        // The flag comes from the first raw token. With no token, bHide stays 0 and the hero is
        // shown; a token that is not an integer fails the command.
        if (oVecStringParam.Length > 0 && !int.TryParse(oVecStringParam[0], out bHide))
        {
            return false;
        }

        // Any nonzero value hides, so "2" hides just as "1" does.
        bool bHideIn = bHide == 0 ? false : true;
        hero.UnitAiMgr.HideInScene(bHideIn);
        return true;
    }
}

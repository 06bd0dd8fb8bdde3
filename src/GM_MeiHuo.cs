using System;
using GameCore;

/// <summary>
/// Console command "MeiHuo" (charm): the unit with the given ID in the current scene goes over to
/// the faction of my current hero.
/// </summary>
public class GM_MeiHuo : OBBENOR.CGMFunc
{
    private uint m_dwUnitID;
    public GM_MeiHuo()
    {
        m_dwUnitID = 0;
    }
    public override string GetGMFuncName()
    {
        return "MeiHuo";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        if (pCore.Scene == null)
        {
            return false;
        }

        CUnit pUnit = pCore.Scene.GetUnit(m_dwUnitID);
        CUnit pHero = pCore.Account.CurHero as CUnit;
        if (pUnit == null || pHero == null)
        {
            return false;
        }

        pUnit.FactionID = pHero.FactionID;
        return true;
    }
}

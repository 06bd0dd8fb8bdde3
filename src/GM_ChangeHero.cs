/*
 * Console command "ChangeHero <hero id>": asks the account to switch its current hero, passing
 * false for both flags. It reports success only when ChangeHero returns EChangeHeroResult.Success.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_ChangeHero : CGMFunc
{
    UInt32 m_dwHeroID;

    public GM_ChangeHero()
    {
        m_dwHeroID = 0;
    }


    public override string GetGMFuncName()
    {
        return "ChangeHero";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwHeroID);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwHeroID");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pkCore = (CCore)pUserData;

        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        // The id comes from the raw arguments, and UInt32.Parse throws on any text that is not a
        // non-negative whole number in range.
        UInt32 heroID = UInt32.Parse(oVecStringParam[0]);
        if (EChangeHeroResult.Success != pkCore.Account.ChangeHero(heroID, false,false))
        {
            return false;
        }
        return true;
    }
}

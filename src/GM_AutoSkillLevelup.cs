/*
 * Console command "AutoSkillLevelup <hero id>": passes the hero id stored by _ParseParam to the
 * account's HeroDevelop.AutoSkillLevelupReq and returns true. It reads no raw arguments and checks
 * no result, matching the shape of GM_AutoAddKungfu.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_AutoSkillLevelup : CGMFunc
{
    UInt32 m_dwHeroID;


    public GM_AutoSkillLevelup()
    {
        m_dwHeroID = 0;
    }

    public override string GetGMFuncName()
    {
        return "AutoSkillLevelup";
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
        CCore pkCore = pUserData as CCore;

        pkCore.GetAccount().HeroDevelop.AutoSkillLevelupReq(m_dwHeroID);

        return true;
    }
}

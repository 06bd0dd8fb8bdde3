/*
 * Console command "ReloadSkill <skillID>": it reloads the one skill with the given 16-bit ID
 * through the skill manager.
 */
using System;
using GameCore;

public class GM_ReloadSkill : OBBENOR.CGMFunc
{
    private ushort m_wSkillID;
    public GM_ReloadSkill()
    {
        m_wSkillID = 0;
    }
    public override string GetGMFuncName()
    {
        return "ReloadSkill";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wSkillID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wSkillID");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, 
                                    out string strReturnMessage)
    {
        CCore pCore = pUserData as CCore;
        bool ret = pCore.SkillManager.Reload(m_wSkillID);
        // A failed reload shows only as "ReloadSkill Fail" in the reply; the command still returns
        // true.
        strReturnMessage = string.Format("ReloadSkill {0}", ret ? "OK" : "Fail");
        return true;
    }
}

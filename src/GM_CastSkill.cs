/*
 * Console command "CastSkill <index>": makes the account's current hero cast a learned skill by
 * index, reading the index from the raw arguments as UInt16. It succeeds only when the hero's
 * LearnedSkill component returns a CastSkillProcess.
 */
using System;
using GameCore;
using OBBENOR;
using core.process;
using core.skill;
using core.unit;

public class GM_CastSkill : CGMFunc
{
    UInt32 m_dwSkillID;

    public GM_CastSkill()
    {
        m_dwSkillID = 0;
    }

    public override string GetGMFuncName()
    {
        return "CastSkill";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwSkillID);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwSkillID");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pkCore = (CCore)pUserData;

        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        UInt16 skillIndex = 0;
        // TryParse rejects text outside 0 to 65535, such as "70000" or "-1", and the command then
        // returns false.
        if (!UInt16.TryParse(oVecStringParam[0], out skillIndex))
        {
            return false;
        }

        CUnit pkUnit = pkCore.Account.CurHero;
        if (pkUnit == null) return false;
        ILearnedSkill pkUnitSkill = pkUnit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
        // The as-cast gives null for any other result type, which also counts as failure.
        CastSkillProcess pProc = pkUnitSkill.CastSkill(skillIndex) as CastSkillProcess;
        return null != pProc;
    }
}

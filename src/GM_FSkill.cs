/*
 * Console command "FSkill [skill number] [index] [cross]": starts a skill charge on the account's
 * current hero. Each of the three optional raw arguments is parsed only when present and defaults
 * to 0; any one that fails to parse makes the command return false. The index picks a skill id
 * from the hero's RoleItem.Skill array, and any nonzero cross value becomes true.
 */
using System;
using GameCore;
using OBBENOR;


public class GM_FSkill : CGMFunc
{
    private UInt32 m_dwID;
    private int m_nIdx;
    private int m_nCross;

    public GM_FSkill()
    {
        m_dwID = 0;
        m_nIdx = 0;
        m_nCross = 0;
    }

    public override string GetGMFuncName()
    {
        return "FSkill";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwID);
        PARSE_PARAM(out m_nIdx);
        PARSE_PARAM(out m_nCross);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwID");
        DEFINE_PARAM("Int32", "m_nIdx");
        DEFINE_PARAM("Int32", "m_nCross");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pkCore = (CCore)pUserData;

        CUnit pkUnit = pkCore.Account.CurHero;

        if (pkUnit == null)
        {
            return false;
        }

        UInt32 skillNum = 0;
        int skillIdx = 0;
        int skillCross = 0;

        if (oVecStringParam.Length > 0)
        {
            if (!UInt32.TryParse(oVecStringParam[0], out skillNum))
            {
                return false;
            }
        }

        if (oVecStringParam.Length > 1)
        {
            if (!int.TryParse(oVecStringParam[1], out skillIdx))
            {
                return false;
            }
        }

        if (oVecStringParam.Length > 2)
        {
            if (!int.TryParse(oVecStringParam[2], out skillCross))
            {
                return false;
            }
        }

        // The charge always uses 100f, ESCT_TIME and 300000.0f. For example, "FSkill 5 1 0" passes
        // 5, Skill[1] narrowed to UInt16, and false. An index outside the Skill array throws.
        pkUnit.UnitAiMgr.StartSkillCharge(skillNum, (UInt16)pkUnit.RoleItem.Skill[skillIdx], (skillCross == 0) ? false : true, 100f, ESkillChargeType.ESCT_TIME, 300000.0f);

        return true;
    }

}

using GameCore;

/// <summary>
/// Console command "LoadTextSkill &lt;bool&gt;". With 1 it drops the sections of every loaded skill,
/// so each skill's script text is read again the next time the skill is loaded; with 0 it does
/// nothing.
/// </summary>
public class GM_LoadTextSkill : OBBENOR.CGMFunc
{
    private bool m_bValue;
    public GM_LoadTextSkill()
    {
        m_bValue = false;
    }
    public override string GetGMFuncName()
    {
        return "LoadTextSkill";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_bValue);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("bool", "m_bValue");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        if (m_bValue)
        {
            CCore pCore = pUserData as CCore;
            pCore.SkillManager.UnloadAllSkills();
            strReturnMessage = "LoadTextSkill OK";
        }
        return true;
    }
}

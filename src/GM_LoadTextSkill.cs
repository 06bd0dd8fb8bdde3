using GameCore;

/// <summary>
/// Console command "LoadTextSkill". It parses one bool and always returns success without using it.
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
        return true;
    }
}

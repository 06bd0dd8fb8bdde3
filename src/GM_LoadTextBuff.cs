using GameCore;

/// <summary>
/// Console command "LoadTextBuff". It parses one bool, but its body does nothing with it and always
/// succeeds.
/// </summary>
public class GM_LoadTextBuff : OBBENOR.CGMFunc
{
    private bool m_bValue;
    public GM_LoadTextBuff()
    {
        m_bValue = false;
    }
    public override string GetGMFuncName()
    {
        return "LoadTextBuff";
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
        CCore pCore = pUserData as CCore;

        return true;
    }
}

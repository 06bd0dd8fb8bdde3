using GameCore;
using core.script;
using core.script.statement;
using core.script.function;

/// <summary>
/// Console command "Script". It parses the whole raw parameter string as one statement and runs it
/// in the skill runtime.
/// </summary>
public class GM_Script : OBBENOR.CGMFunc
{
    private string m_strScript;
    public GM_Script()
    {
        m_strScript = string.Empty;
    }
    public override string GetGMFuncName()
    {
        return "Script";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_strScript);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strScript");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        // The full strParam is parsed here, not m_strScript. Text that does not parse throws a
        // ScriptError, and the command then fails with its message.
        IStatement stat;
        try
        {
            stat = pCore.SkillManager.Parser.Parse(strParam);
        }
        catch (ScriptError e)
        {
            strReturnMessage = e.Message;
            return false;
        }
        if (stat == null) return false;
        stat.Execute(pCore.SkillManager.Runtime);
        return true;
    }
}

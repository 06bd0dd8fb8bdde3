/*
 * Parses one bool and writes it straight into the core's public m_bIsDebug field. The command does
 * no other work, and its only return is true.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "DebugSkill &lt;bool&gt;": switches the core's debug flag on or off.
/// </summary>
public class GM_DebugSkill : CGMFunc
{

    bool m_bValue;

    public GM_DebugSkill()
    {
        m_bValue = false;
    }

    public override string GetGMFuncName()
    {
        return "DebugSkill";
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

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pkCore = pUserData as CCore;
        // The value comes from the field filled by _ParseParam; the raw argument array is not
        // consulted.
        pkCore.m_bIsDebug = m_bValue;
        return true;
    }
}

/*
 * Console command "dolua <text>": hands the one parsed string to the core's DoLuaString and
 * returns true without checking the outcome.
 */
using GameCore;
using OBBENOR;

public class GM_dolua : CGMFunc
{
    public GM_dolua()
    {
        m_strlua = string.Empty;
    }

    string m_strlua;

    public override string GetGMFuncName()
    {
        return "dolua";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_strlua);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strlua");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pkCore = (CCore)pUserData;
        // Only the value stored by _ParseParam is run; strParam and the raw argument array are not
        // read.
        pkCore.DoLuaString(m_strlua);
        return true;
    }
}

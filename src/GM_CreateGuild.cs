/*
 * Console command "CreateGuild": takes a guild name and asks the guild processor to create a guild
 * with it.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_CreateGuild : CGMFunc
{
    private string m_strName; // string m_strName [SAME AS BELOW]

    public GM_CreateGuild()
        : base()
    {
        // Empty string, not null, until _ParseParam sets it.
        m_strName = string.Empty;
    }
        
    public override string GetGMFuncName()
    {
        return "CreateGuild";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_strName);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strName"); // string m_strName
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore; otherwise the call throws on null.
        CCore pCore = pUserData as CCore;
        // Only the name comes from the command; the other three arguments are fixed as 0 and two
        // empty strings.
        pCore.GuildProcessor.CreateGuild(m_strName, 0, "", "");
        // True once CreateGuild is called.
        return true;
    }

}

/*
 * Console command "ChangeGuildNotice": takes one string and passes it to the guild processor as
 * the new guild notice.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_ChangeGuildNotice : CGMFunc
{
    private string m_strNotice; // string m_strNotice [SAME AS BELOW]

    public GM_ChangeGuildNotice()
        : base()
    {
        // Starts as an empty string, not null, until _ParseParam sets it.
        m_strNotice = string.Empty;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeGuildNotice";
    }
        
    protected override bool _ParseParam()
    {
        // The whole notice arrives as the single string parameter that _DefineParam declares.
        PARSE_PARAM(out m_strNotice);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strNotice"); // string m_strNotice
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws on null.
        CCore pCore = pUserData as CCore;
        pCore.GuildProcessor.ChangeNotice(m_strNotice);
        // Returns true after the call, with no message.
        return true;
    }

}

/*
 * Console command "ApplyForGuild": takes one guild id and passes it to the guild processor's
 * ApplyForGuild.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_ApplyForGuild : CGMFunc
{
    /// <summary>
    /// Holds 0 until _ParseParam reads the command's argument.
    /// </summary>
    private UInt64 m_qwGuildID; // UInt64 m_qwGuildID [SAME AS BELOW]

    public GM_ApplyForGuild()
        : base()
    {
        m_qwGuildID = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "ApplyForGuild";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwGuildID);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwGuildID"); // UInt64 m_qwGuildID
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore; otherwise "as" gives null and the call throws.
        CCore pCore = pUserData as CCore;
        pCore.GuildProcessor.ApplyForGuild(m_qwGuildID);
        // Returns true after the request, leaving strReturnMessage empty.
        return true;
    }

}

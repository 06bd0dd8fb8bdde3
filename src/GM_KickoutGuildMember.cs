/*
 * Console command "KickoutGuildMember": takes one member id and asks the guild processor to remove
 * that member from the guild.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_KickoutGuildMember : CGMFunc
{
    /// <summary>
    /// 0 until _ParseParam reads the command's argument.
    /// </summary>
    private UInt64 m_qwMemberID; // UInt64 m_qwMemberID [SAME AS BELOW]

    public GM_KickoutGuildMember()
        : base()
    {
        m_qwMemberID = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "KickoutGuildMember";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwMemberID);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwMemberID"); // UInt64 m_qwMemberID
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws on a null reference.
        CCore pCore = pUserData as CCore;
        pCore.GuildProcessor.KickoutMember(m_qwMemberID);
        // Returns true after the call, with no message.
        return true;
    }

}

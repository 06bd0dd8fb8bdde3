/*
 * Console command "AckApplyForGuild": takes an account id and a yes/no flag and hands both to the
 * guild processor to answer that account's guild application.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_AckApplyForGuild : CGMFunc
{
    private UInt64 m_qwAccountID; // UInt64 m_qwAccountID [SAME AS BELOW]
    /// <summary>
    /// Passed unchanged to ProcessApplicationForGuild as its second argument; the constructor's
    /// default is false.
    /// </summary>
    private bool m_bAccept; // bool m_bAccept [SAME AS BELOW]

    public GM_AckApplyForGuild()
        : base()
    {
        m_qwAccountID = 0;
        m_bAccept = false;
    }
        
    public override string GetGMFuncName()
    {
        return "AckApplyForGuild";
    }
        
    protected override bool _ParseParam()
    {
        // Account id is read before the flag, in the order _DefineParam declares them.
        PARSE_PARAM(out m_qwAccountID);
        PARSE_PARAM(out m_bAccept);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwAccountID"); // UInt64 m_qwAccountID
        DEFINE_PARAM("bool", "m_bAccept"); // bool m_bAccept
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws on a null reference.
        CCore pCore = pUserData as CCore;
        pCore.GuildProcessor.ProcessApplicationForGuild(m_qwAccountID, m_bAccept);
        // Returns true after the call, with an empty message.
        return true;
    }

}

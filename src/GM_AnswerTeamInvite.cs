/*
 * Console command "AnswerTeamInvite": takes the inviter's role id and a numeric answer, turns the
 * number into an EInviteRes and passes both to the relation processor.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_AnswerTeamInvite : CGMFunc
{
    private UInt64 m_qwInviterRoleID; // UInt64 m_qwInviterRoleID [SAME AS BELOW]
    /// <summary>
    /// Declared to the console as Int32; _Execute converts it to EInviteRes only at the call.
    /// </summary>
    private int m_nResult; // Int32 m_nResult [SAME AS BELOW]

    public GM_AnswerTeamInvite()
        : base()
    {
        m_qwInviterRoleID = 0;
        m_nResult = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "AnswerTeamInvite";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwInviterRoleID);
        // Parsed after the role id, matching the declaration order in _DefineParam.
        PARSE_PARAM(out m_nResult);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwInviterRoleID"); // UInt64 m_qwInviterRoleID
        DEFINE_PARAM("Int32", "m_nResult"); // Int32 m_nResult
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pCore = pUserData as CCore;
        // A C# cast to an enum keeps any integer, so a number with no named EInviteRes member
        // still reaches AnswerTeamInvite unchanged.
        pCore.RelationProcessor.AnswerTeamInvite(m_qwInviterRoleID, (EInviteRes)m_nResult);
        return true;
    }

}

/*
 * Console command "InviteTeam": takes one role id and passes it to the relation processor's
 * TeamInvite.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_InviteTeam : CGMFunc
{
    /// <summary>
    /// 0 until _ParseParam reads the command's argument.
    /// </summary>
    private UInt64 m_qwRoleID; // UInt64 m_qwRoleID [SAME AS BELOW]

    public GM_InviteTeam()
        : base()
    {
        m_qwRoleID = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "InviteTeam";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwRoleID);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwRoleID"); // UInt64 m_qwRoleID
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore; "as" gives null for anything else and the call throws.
        CCore pCore = pUserData as CCore;
        pCore.RelationProcessor.TeamInvite(m_qwRoleID);
        // True once the invite is sent to the processor; no message is set.
        return true;
    }

}

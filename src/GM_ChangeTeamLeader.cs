/*
 * Console command "ChangeTeamLeader": takes one role id and asks the relation processor to make
 * that role the team leader.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_ChangeTeamLeader : CGMFunc
{
    /// <summary>
    /// 0 until _ParseParam reads the command's argument.
    /// </summary>
    private UInt64 m_qwRoleID; // UInt64 m_qwRoleID [SAME AS BELOW]

    public GM_ChangeTeamLeader()
        : base()
    {
        m_qwRoleID = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeTeamLeader";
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

        // pUserData must be a CCore; "as" yields null for any other object and the call throws.
        CCore pCore = pUserData as CCore;
        pCore.RelationProcessor.ChangeTeamLeader(m_qwRoleID);
        // True once the request is made; the message stays empty.
        return true;
    }

}

/*
 * Console command "JoinTeamByLeaderID": takes one role id and passes it to the relation
 * processor's JoinTeamByRoleID.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_JoinTeamByLeaderID : CGMFunc
{
    /// <summary>
    /// Stays 0 until _ParseParam fills it from the argument.
    /// </summary>
    private UInt64 m_qwRoleID; // UInt64 m_qwRoleID [SAME AS BELOW]

    public GM_JoinTeamByLeaderID()
        : base()
    {
        m_qwRoleID = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "JoinTeamByLeaderID";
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

        // pUserData must be a CCore, or the next line throws on null.
        CCore pCore = pUserData as CCore;
        // The parsed id is handed over unchanged as a role id.
        pCore.RelationProcessor.JoinTeamByRoleID(m_qwRoleID);
        // Returns true after the call, leaving strReturnMessage empty.
        return true;
    }

}

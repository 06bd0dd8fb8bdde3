/*
 * Console command "TransferGuildLeader": takes the id of the new leader and passes it to the guild
 * processor's TransferGuildLeader.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_TransferGuildLeader : CGMFunc
{
    /// <summary>
    /// 0 until _ParseParam reads the command's argument.
    /// </summary>
    private UInt64 m_qwNewLeaderID; // UInt64 m_qwNewLeaderID [SAME AS BELOW]

    public GM_TransferGuildLeader()
        : base()
    {
        m_qwNewLeaderID = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "TransferGuildLeader";
    }
        
    protected override bool _ParseParam()
    {
        // The new leader's id is the command's only parameter, declared as UInt64.
        PARSE_PARAM(out m_qwNewLeaderID);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwNewLeaderID"); // UInt64 m_qwNewLeaderID
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore; "as" gives null for anything else and the call throws.
        CCore pCore = pUserData as CCore;
        pCore.GuildProcessor.TransferGuildLeader(m_qwNewLeaderID);
        // Returns true after the call, with an empty message.
        return true;
    }

}

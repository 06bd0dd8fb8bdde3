/*
 * Console command "JoinTeamByTeamID": takes one team id and passes it to the relation processor's
 * JoinTeamByTeamID.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_JoinTeamByTeamID : CGMFunc
{
    /// <summary>
    /// Declared as UInt32, unlike the 64-bit role ids that other team commands take.
    /// </summary>
    private uint m_dwTeamID; // UInt32 m_dwTeamID [SAME AS BELOW]

    public GM_JoinTeamByTeamID()
        : base()
    {
        m_dwTeamID = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "JoinTeamByTeamID";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwTeamID);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwTeamID"); // UInt32 m_dwTeamID
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore; otherwise "as" gives null and the call throws.
        CCore pCore = pUserData as CCore;
        pCore.RelationProcessor.JoinTeamByTeamID(m_dwTeamID);
        // True once the join is requested; the message stays empty.
        return true;
    }

}

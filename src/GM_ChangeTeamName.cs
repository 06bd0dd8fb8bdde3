/*
 * Console command "ChangeTeamName": takes one string and passes it to the relation processor as
 * the team's new name.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

public class GM_ChangeTeamName : CGMFunc
{
    private string m_strTeamName; // string m_strTeamName [SAME AS BELOW]

    public GM_ChangeTeamName()
        : base()
    {
        // Empty string, not null, until _ParseParam fills it.
        m_strTeamName = string.Empty;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeTeamName";
    }
        
    protected override bool _ParseParam()
    {
        // The name is the command's only parameter, declared as string in _DefineParam.
        PARSE_PARAM(out m_strTeamName);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strTeamName"); // string m_strTeamName
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws on null.
        CCore pCore = pUserData as CCore;
        pCore.RelationProcessor.ChangeTeamName(m_strTeamName);
        // Returns true after the call, with an empty message.
        return true;
    }

}

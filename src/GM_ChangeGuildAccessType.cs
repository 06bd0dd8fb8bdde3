using UnityEngine;
using System;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "ChangeGuildAccessType": sets my guild's access type, keeping its icon, minimum
/// member level and ad.
/// </summary>
public class GM_ChangeGuildAccessType : CGMFunc
{
    private int m_nNewType; // Int32 m_nNewType [SAME AS BELOW]

    public GM_ChangeGuildAccessType()
        : base()
    {
        m_nNewType = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeGuildAccessType";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nNewType);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nNewType"); // Int32 m_nNewType
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pCore = pUserData as CCore;
        GuildClientData oGuild = pCore.GuildProcessor.GetGuildData();
        if (oGuild == null)
        {
            return false;
        }

        // The other settings are sent as the guild has them, so only this one changes.
        return pCore.GuildProcessor.ChangeGuildSettting(oGuild.m_dwIconID, (EGuildAccessType)m_nNewType, oGuild.m_dwMinMemberLevel, oGuild.m_strAd);
    }

}

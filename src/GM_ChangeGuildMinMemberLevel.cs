using UnityEngine;
using System;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "ChangeGuildMinMemberLevel": sets the lowest level that may join my guild,
/// keeping its other settings.
/// </summary>
public class GM_ChangeGuildMinMemberLevel : CGMFunc
{
    private uint m_dwNewLevel; // UInt32 m_dwNewLevel [SAME AS BELOW]

    public GM_ChangeGuildMinMemberLevel()
        : base()
    {
        m_dwNewLevel = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeGuildMinMemberLevel";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwNewLevel);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwNewLevel"); // UInt32 m_dwNewLevel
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
        return pCore.GuildProcessor.ChangeGuildSettting(oGuild.m_dwIconID, oGuild.m_eAccessType, m_dwNewLevel, oGuild.m_strAd);
    }

}

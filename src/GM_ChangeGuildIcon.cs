using UnityEngine;
using System;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "ChangeGuildIcon": sets my guild's icon, keeping its other settings.
/// </summary>
public class GM_ChangeGuildIcon : CGMFunc
{
    private uint m_dwIconID; // UInt32 m_dwIconID [SAME AS BELOW]

    public GM_ChangeGuildIcon()
        : base()
    {
        m_dwIconID = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeGuildIcon";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwIconID);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwIconID"); // UInt32 m_dwIconID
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
        return pCore.GuildProcessor.ChangeGuildSettting(m_dwIconID, oGuild.m_eAccessType, oGuild.m_dwMinMemberLevel, oGuild.m_strAd);
    }

}

using UnityEngine;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "ChangeGuildAd": sets my guild's recruiting ad, keeping its other settings.
/// </summary>
public class GM_ChangeGuildAd : CGMFunc
{
    private string m_strAd; // string m_strAd [SAME AS BELOW]

    public GM_ChangeGuildAd()
        : base()
    {
        m_strAd = string.Empty;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeGuildAd";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_strAd);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strAd"); // string m_strAd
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
        return pCore.GuildProcessor.ChangeGuildSettting(oGuild.m_dwIconID, oGuild.m_eAccessType, oGuild.m_dwMinMemberLevel, m_strAd);
    }

}

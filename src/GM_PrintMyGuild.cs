/*
 * Reads the GuildClientData that the guild processor holds and writes it into the command's return
 * message as text, with a header block followed by one line per member; nothing is requested from
 * elsewhere.
 */
using UnityEngine;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "PrintMyGuild": takes no arguments and prints the cached data of my guild:
/// its id, name, level, settings and members.
/// </summary>
public class GM_PrintMyGuild : CGMFunc
{

    public GM_PrintMyGuild()
        : base()
    {
    }
        
    public override string GetGMFuncName()
    {
        return "PrintMyGuild";
    }
        
    protected override bool _ParseParam()
    {
        // No parameters, so parsing always succeeds.
        return true;
    }
        
    protected override void _DefineParam()
    {
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        // Starts empty so that the += lines below build the text from scratch.
        strReturnMessage = string.Empty;

        CCore pCore = pUserData as CCore;
        GuildClientData oGuild = pCore.GuildProcessor.GetGuildData();
        // Without guild data the command fails and returns "no guild" as its message instead of
        // the listing.
        if (oGuild == null)
        {
            strReturnMessage = "no guild";
            return false;
        }

        // Each line ends in "\n"; enum fields such as the access type and later the title are
        // printed through ToString, so they appear by their names.
        strReturnMessage += oGuild.m_qwGuildID + " " + oGuild.m_strGuildName + " level:" + oGuild.m_dwLevel + " exp:" + oGuild.m_qwExp + "\n";
        strReturnMessage += "icon:" + oGuild.m_dwIconID + " access:" + oGuild.m_eAccessType + " minLevel:" + oGuild.m_dwMinMemberLevel + "\n";
        strReturnMessage += "ad:" + oGuild.m_strAd + "\n";
        strReturnMessage += "notice:" + oGuild.m_strNotice + "\n";
        // Shows the count of member entries against the limit; for example 3 entries with a limit
        // of 20 print "members:3/20".
        strReturnMessage += "members:" + oGuild.m_oMembers.Count + "/" + oGuild.m_dwMemberCountLimit + "\n";
        // Walks m_oMembers in list order, adding one line per member with account id, name, title,
        // level and contribution; an empty list adds no lines.
        for (int i = 0; i < oGuild.m_oMembers.Count; i++)
        {
            GuildMemberClientData oMember = oGuild.m_oMembers[i];
            strReturnMessage += oMember.m_qwAccountID + " " + oMember.m_strName + " " + oMember.m_eTitle + " level:" + oMember.m_dwLevel + " contribution:" + oMember.m_dwContribution + "\n";
        }

        // True once the whole listing has been written into strReturnMessage.
        return true;
    }

}

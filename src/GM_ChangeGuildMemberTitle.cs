/*
 * Console command "ChangeGuildMemberTitle": takes a member id and a numeric title, turns the
 * number into an EGuildTitleType and asks the guild processor to give that member the title.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_ChangeGuildMemberTitle : CGMFunc
{
    private UInt64 m_qwMemberID; // UInt64 m_qwMemberID [SAME AS BELOW]
    /// <summary>
    /// Declared as Int32 and only converted to the enum in _Execute.
    /// </summary>
    private int m_nTitle; // Int32 m_nTitle [SAME AS BELOW]

    public GM_ChangeGuildMemberTitle()
        : base()
    {
        m_qwMemberID = 0;
        m_nTitle = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeGuildMemberTitle";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwMemberID);
        // Parsed after the member id, as _DefineParam orders them.
        PARSE_PARAM(out m_nTitle);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwMemberID"); // UInt64 m_qwMemberID
        DEFINE_PARAM("Int32", "m_nTitle"); // Int32 m_nTitle
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pCore = pUserData as CCore;
        // Enum.ToObject boxes the number as EGuildTitleType, the (int) unboxes it and the outer
        // cast makes the enum again; for example 2 becomes the title with value 2. The unboxing to
        // int works only while the enum's underlying type is int, and undefined numbers pass
        // through unchanged.
        EGuildTitleType title = (EGuildTitleType)(int)Enum.ToObject(typeof(EGuildTitleType), m_nTitle);
        pCore.GuildProcessor.ChangeMemberTitle(m_qwMemberID, title);
        // True once ChangeMemberTitle is called; the message stays empty.
        return true;
    }

}

/*
 * Carries a request to set a guild member's title, naming the member by 64-bit ID and the title by
 * EGuildTitleType, and a reply holding an ECliRetCode. Both classes serialize fields in
 * declaration order through COctetsStream. Each Clone copies by writing the object to a fresh
 * stream and reading it into a new instance from CreateData.
 */
using System;
using OBBENOR;

public class ChangeGuildMemberTitleArg : CData
{
    public UInt64 m_qwMemberID;
    public EGuildTitleType m_eTitle;

    public ChangeGuildMemberTitleArg()
    {
        m_qwMemberID = 0;
        // EGTT_INVALID is the starting and cleared title, so an argument sent without setting
        // m_eTitle carries that value.
        m_eTitle = EGuildTitleType.EGTT_INVALID;
    }

    public override void Clear()
    {
        m_qwMemberID = 0;
        m_eTitle = EGuildTitleType.EGTT_INVALID;
    }

    public override CData CreateData()
    {
        return new ChangeGuildMemberTitleArg();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData packet = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(packet);
        return packet;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.Marshal(m_qwMemberID);
        // The title enum follows the member ID on the wire, and UnMarshal reads them in the same
        // order.
        stream.Marshal(m_eTitle);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_qwMemberID);
        stream.UnMarshal(ref m_eTitle);
        return os;
    }
}

public class ChangeGuildMemberTitleRes : CData
{
    public ECliRetCode m_eResult;

    public ChangeGuildMemberTitleRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new ChangeGuildMemberTitleRes();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData packet = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(packet);
        return packet;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.Marshal(m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_eResult);
        return os;
    }
}

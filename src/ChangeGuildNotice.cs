/*
 * Defines the request to replace a guild's notice text and the reply holding an ECliRetCode. The
 * request serializes one string and the reply one enum through COctetsStream. Clone in each class
 * copies by marshalling into a new stream and unmarshalling into a blank instance from CreateData.
 */
using OBBENOR;

public class ChangeGuildNoticeArg : CData
{
    public string m_strNotice;

    public ChangeGuildNoticeArg()
    {
        // The notice starts as, and is cleared to, an empty string rather than null.
        m_strNotice = string.Empty;
    }

    public override void Clear()
    {
        m_strNotice = string.Empty;
    }

    public override CData CreateData()
    {
        return new ChangeGuildNoticeArg();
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
        stream.Marshal(m_strNotice);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        // The string is read by ref, so the deserialized value replaces the field in place.
        stream.UnMarshal(ref m_strNotice);
        return os;
    }
}

public class ChangeGuildNoticeRes : CData
{
    public ECliRetCode m_eResult;

    public ChangeGuildNoticeRes()
    {
        // A new or cleared reply carries ECRC_SUCCESS until a read replaces it.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new ChangeGuildNoticeRes();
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

/*
 * Defines the request to apply to a guild, carrying just the target guild's 64-bit ID, and the
 * reply, carrying just an ECliRetCode. Each class serializes its single field through
 * COctetsStream. Each copies itself in Clone by a marshal and unmarshal round trip into a new
 * instance from CreateData.
 */
using System;
using OBBENOR;

public class ApplyForGuildArg : CData
{
    public UInt64 m_qwGuildID;

    public ApplyForGuildArg()
    {
        // Zero is both the initial and the cleared guild ID.
        m_qwGuildID = 0;
    }

    public override void Clear()
    {
        m_qwGuildID = 0;
    }

    public override CData CreateData()
    {
        return new ApplyForGuildArg();
    }

    public override CData Clone()
    {
        // A fresh stream per call keeps Clone independent of any stream the caller is using.
        COctetsStream stream = new COctetsStream();
        CData packet = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(packet);
        return packet;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.Marshal(m_qwGuildID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_qwGuildID);
        return os;
    }
}

public class ApplyForGuildRes : CData
{
    public ECliRetCode m_eResult;

    public ApplyForGuildRes()
    {
        // A new or cleared reply reports ECRC_SUCCESS until UnMarshal overwrites it from the
        // stream.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new ApplyForGuildRes();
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

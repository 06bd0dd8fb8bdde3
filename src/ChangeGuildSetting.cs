/*
 * Carries a request to change a guild's settings (icon ID, access type, minimum member level and
 * an advert text) plus a reply that holds an ECliRetCode. The request's Marshal and UnMarshal
 * process the four fields in the same order, which is the only thing tying bytes to fields. Clone
 * on each class copies through a serialize and deserialize round trip into a fresh object.
 */
using System;
using OBBENOR;

public class ChangeGuildSettingArg : CData
{
    public UInt32 m_dwIconID;
    public EGuildAccessType m_eAccessType;
    public UInt32 m_dwMinMemberLevel;
    public string m_strAd;

    public ChangeGuildSettingArg()
    {
        m_dwIconID = 0;
        // Defaults are icon 0, EGAT_NEED_APPROVE access, level 0 and an empty advert; Clear
        // restores exactly these.
        m_eAccessType = EGuildAccessType.EGAT_NEED_APPROVE;
        m_dwMinMemberLevel = 0;
        m_strAd = string.Empty;
    }

    public override void Clear()
    {
        m_dwIconID = 0;
        m_eAccessType = EGuildAccessType.EGAT_NEED_APPROVE;
        m_dwMinMemberLevel = 0;
        m_strAd = string.Empty;
    }

    public override CData CreateData()
    {
        return new ChangeGuildSettingArg();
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
        // Field order here is icon, access type, level, advert; a new field must be inserted at
        // the same position in UnMarshal.
        stream.Marshal(m_dwIconID);
        stream.Marshal(m_eAccessType);
        stream.Marshal(m_dwMinMemberLevel);
        stream.Marshal(m_strAd);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_dwIconID);
        stream.UnMarshal(ref m_eAccessType);
        stream.UnMarshal(ref m_dwMinMemberLevel);
        stream.UnMarshal(ref m_strAd);
        return os;
    }
}

public class ChangeGuildSettingRes : CData
{
    public ECliRetCode m_eResult;

    public ChangeGuildSettingRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new ChangeGuildSettingRes();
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
        // The reply sends the result enum alone.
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

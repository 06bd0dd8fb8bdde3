/*
 * Defines a lookup request carrying one search string, a reply carrying a list of GMInfo entries,
 * and GMInfo itself, which holds a command name, a command format and a sorted set of server
 * names. The reply and GMInfo pass their collections to COctetsStream whole, while strings go
 * field by field. Clone in every class copies through a marshal and unmarshal round trip into an
 * object from CreateData. As a result, the copy's list or set is the one its own constructor
 * created.
 */
using OBBENOR;

public class FindGMInfoArg : CData
{
    public string m_strFind;

    public FindGMInfoArg()
    {
        m_strFind = string.Empty;
    }

    public override void Clear()
    {
        m_strFind = string.Empty;
    }

    public override CData CreateData()
    {
        return new FindGMInfoArg();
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
        stream.Marshal(m_strFind);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_strFind);
        return os;
    }
}

public class FindGMInfoRes : CData
{
    public System.Collections.Generic.List<GMInfo> m_oVecGMInfo;

    public FindGMInfoRes()
    {
        // The list is created once here and this class never reassigns it; Clear empties it in
        // place, so an outside reference to it stays valid.
        m_oVecGMInfo = new System.Collections.Generic.List<GMInfo>();
    }

    public override void Clear()
    {
        m_oVecGMInfo.Clear();
    }

    public override CData CreateData()
    {
        return new FindGMInfoRes();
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
        stream.Marshal(m_oVecGMInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        // Unlike the scalar fields, collections are passed without ref, so UnMarshal fills the
        // existing object; that is why the constructor must create it first.
        stream.UnMarshal(m_oVecGMInfo);
        return os;
    }
}

public class GMInfo : CData
{
    public string m_strCommandName;
    public string m_strCommandFormat;
    public OBBENOR.SortedSet<string> m_oSetServerName;

    public GMInfo()
    {
        m_strCommandName = string.Empty;
        m_strCommandFormat = string.Empty;
        m_oSetServerName = new OBBENOR.SortedSet<string>();
    }

    public override void Clear()
    {
        m_strCommandName = string.Empty;
        m_strCommandFormat = string.Empty;
        m_oSetServerName.Clear();
    }

    public override CData CreateData()
    {
        return new GMInfo();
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
        stream.Marshal(m_strCommandName);
        stream.Marshal(m_strCommandFormat);
        stream.Marshal(m_oSetServerName);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_strCommandName);
        stream.UnMarshal(ref m_strCommandFormat);
        // The set is filled in place after the two strings, matching the order Marshal writes
        // them.
        stream.UnMarshal(m_oSetServerName);
        return os;
    }
}

/*
 * Top-level account record that pairs a 64-bit account ID with an AccountSummary and an
 * AccountMainData, serialized in that order. Clone round-trips the whole tree through a temporary
 * COctetsStream, so the copy is as complete as the nested types' own Marshal and UnMarshal pairs.
 */
using OBBENOR;
using System;

public class AccountInfo : CData
{
    public UInt64 m_qwAccountID;
    public AccountSummary m_oAccountSummary;
    public AccountMainData m_oAccountMainData;

	public AccountInfo()
    {
        m_qwAccountID = 0;
        m_oAccountSummary = new AccountSummary();
        m_oAccountMainData = new AccountMainData();
    }

    public override void Clear()
    {
        m_qwAccountID = 0;
        m_oAccountSummary.Clear();
        m_oAccountMainData.Clear();
    }

    public override CData CreateData()
    {
        return new AccountInfo();
    }

    public override CData Clone()
    {
        COctetsStream tmp = new COctetsStream();
        CData ret = CreateData();
        tmp.Marshal(this);
        tmp.UnMarshal(ret);
        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.Marshal((UInt64)m_qwAccountID);
        tmp_os.Marshal(m_oAccountSummary);
        tmp_os.Marshal(m_oAccountMainData);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException if os is any IOctetsStream other than a
        // COctetsStream.
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_qwAccountID);
        tmp_os.UnMarshal(m_oAccountSummary);
        tmp_os.UnMarshal(m_oAccountMainData);
        return os;
    }
}

/// <summary>
/// Holds three byte flags, a ulong total, three uint fields, a notice value and a dictionary keyed
/// by ushort. It moves them through a COctetsStream in a fixed field order that Marshal and
/// UnMarshal share. Clone writes this object to a stream and reads it into a new instance from
/// CreateData.
/// </summary>
public class ActivityInfo : OBBENOR.CData
{
    public byte m_btLoginReceiveFlag;
    public byte m_btChargeReceiveFlag;
    public byte m_btPackageReceiveFlag;
    public ulong m_qwTotalChargeYuanbao;
    public uint m_dwLoginReceive;
    public uint m_dwChargeReceive;
    public uint m_dwPackageReceive;
    /// <summary>
    /// The constructor allocates this dictionary and Clear empties it in place, because UnMarshal
    /// receives it without ref and fills this same instance.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<ushort, uint> m_oDailyChargeYuanbao;
    public uint m_dwPackageNotice;

    public ActivityInfo()
    {
        m_btLoginReceiveFlag = 0;
        m_btChargeReceiveFlag = 0;
        m_btPackageReceiveFlag = 0;
        m_qwTotalChargeYuanbao = 0;
        m_dwLoginReceive = 0;
        m_dwChargeReceive = 0;
        m_dwPackageReceive = 0;
        m_oDailyChargeYuanbao = new System.Collections.Generic.SortedDictionary<ushort, uint>();
        m_dwPackageNotice = 0;
    }
    public override void Clear()
    {
        m_btLoginReceiveFlag = 0;
        m_btChargeReceiveFlag = 0;
        m_btPackageReceiveFlag = 0;
        m_qwTotalChargeYuanbao = 0;
        m_dwLoginReceive = 0;
        m_dwChargeReceive = 0;
        m_dwPackageReceive = 0;
        m_oDailyChargeYuanbao.Clear();
        m_dwPackageNotice = 0;
    }
    public override OBBENOR.CData CreateData()
    {
        return new global::ActivityInfo();
    }
    public override OBBENOR.CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        OBBENOR.CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }
    /// <summary>
    /// The dictionary sits between m_dwPackageReceive and m_dwPackageNotice in the layout.
    /// UnMarshal must read it at that same point, or m_dwPackageNotice is read from the wrong
    /// bytes.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_btLoginReceiveFlag);
        _os.Marshal(m_btChargeReceiveFlag);
        _os.Marshal(m_btPackageReceiveFlag);
        _os.Marshal(m_qwTotalChargeYuanbao);
        _os.Marshal(m_dwLoginReceive);
        _os.Marshal(m_dwChargeReceive);
        _os.Marshal(m_dwPackageReceive);
        _os.Marshal(m_oDailyChargeYuanbao);
        _os.Marshal(m_dwPackageNotice);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_btLoginReceiveFlag);
        _os.UnMarshal(ref m_btChargeReceiveFlag);
        _os.UnMarshal(ref m_btPackageReceiveFlag);
        _os.UnMarshal(ref m_qwTotalChargeYuanbao);
        _os.UnMarshal(ref m_dwLoginReceive);
        _os.UnMarshal(ref m_dwChargeReceive);
        _os.UnMarshal(ref m_dwPackageReceive);
        _os.UnMarshal(m_oDailyChargeYuanbao);
        _os.UnMarshal(ref m_dwPackageNotice);
        return os;
    }
}

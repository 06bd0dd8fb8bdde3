/// <summary>
/// Holds one activity configuration: login and charge reward amounts with their item lists, two
/// named task themes with their task-ID lists, a package ID and price, and level and fighting-grade
/// task-ID lists. The constructor allocates the six lists, and Clear empties them in place. Marshal
/// and UnMarshal pass the fields through a COctetsStream in one shared order. Clone relies on that
/// order, writing this object to a stream and reading it back into a CreateData instance.
/// </summary>
public class ActivityConf : OBBENOR.CData
{
    public ushort m_wDayOfLogin;        //! 连续登陆天数
    /// <summary>
    /// The two gold amounts are signed int, unlike the unsigned amounts beside them. They can
    /// therefore hold negative values and go through the int overloads of the stream.
    /// </summary>
    public int m_nLoginReceiveGold;
    public uint m_dwLoginReceiveYuanBao;
    public System.Collections.Generic.List<ItemChangeInfo> m_oLoginReceiveItems;
    public uint m_dwChargeCount;        //! 当日充值次数
    public uint m_dwDailyChargeCount;   //! 当日充值额度
    public int m_nChargeReceiveGold;
    public uint m_dwChargeReceiveYuanBao;
    public System.Collections.Generic.List<ItemChangeInfo> m_oChargeReceiveItems;
    public string m_strTaskTheme1;
    public System.Collections.Generic.List<ushort> m_oTheme1TaskID;
    public string m_strTaskTheme2;
    public System.Collections.Generic.List<ushort> m_oTheme2TaskID;
    public ushort m_wPackageID;
    public uint m_dwPackagePrice;
    public System.Collections.Generic.List<ushort> m_oLevelTaskID;
    public System.Collections.Generic.List<ushort> m_oFightingGradeTaskID;

    /// <summary>
    /// Allocates all six lists up front because Clear and UnMarshal act on the existing list
    /// objects and never replace them.
    /// </summary>
    public ActivityConf()
    {
        m_wDayOfLogin = 0;
        m_nLoginReceiveGold = 0;
        m_dwLoginReceiveYuanBao = 0;
        m_oLoginReceiveItems = new System.Collections.Generic.List<global::ItemChangeInfo>();
        m_dwChargeCount = 0;
        m_dwDailyChargeCount = 0;
        m_nChargeReceiveGold = 0;
        m_dwChargeReceiveYuanBao = 0;
        m_oChargeReceiveItems = new System.Collections.Generic.List<global::ItemChangeInfo>();
        m_strTaskTheme1 = string.Empty;
        m_oTheme1TaskID = new System.Collections.Generic.List<ushort>();
        m_strTaskTheme2 = string.Empty;
        m_oTheme2TaskID = new System.Collections.Generic.List<ushort>();
        m_wPackageID = 0;
        m_dwPackagePrice = 0;
        m_oLevelTaskID = new System.Collections.Generic.List<ushort>();
        m_oFightingGradeTaskID = new System.Collections.Generic.List<ushort>();
    }
    /// <summary>
    /// Empties each list with List.Clear, so the same list object and its capacity are kept. The
    /// theme strings go back to string.Empty rather than null.
    /// </summary>
    public override void Clear()
    {
        m_wDayOfLogin = 0;
        m_nLoginReceiveGold = 0;
        m_dwLoginReceiveYuanBao = 0;
        m_oLoginReceiveItems.Clear();
        m_dwChargeCount = 0;
        m_dwDailyChargeCount = 0;
        m_nChargeReceiveGold = 0;
        m_dwChargeReceiveYuanBao = 0;
        m_oChargeReceiveItems.Clear();
        m_strTaskTheme1 = string.Empty;
        m_oTheme1TaskID.Clear();
        m_strTaskTheme2 = string.Empty;
        m_oTheme2TaskID.Clear();
        m_wPackageID = 0;
        m_dwPackagePrice = 0;
        m_oLevelTaskID.Clear();
        m_oFightingGradeTaskID.Clear();
    }
    public override OBBENOR.CData CreateData()
    {
        return new global::ActivityConf();
    }
    /// <summary>
    /// Copies by round trip through a new COctetsStream into a CreateData instance. A field missing
    /// from Marshal or UnMarshal keeps its constructor value in the copy.
    /// </summary>
    public override OBBENOR.CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        OBBENOR.CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }
    /// <summary>
    /// The field order here defines the layout that UnMarshal expects. Each list is written by the
    /// stream's list overload at its place among the scalars.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_wDayOfLogin);
        _os.Marshal(m_nLoginReceiveGold);
        _os.Marshal(m_dwLoginReceiveYuanBao);
        _os.Marshal(m_oLoginReceiveItems);
        _os.Marshal(m_dwChargeCount);
        _os.Marshal(m_dwDailyChargeCount);
        _os.Marshal(m_nChargeReceiveGold);
        _os.Marshal(m_dwChargeReceiveYuanBao);
        _os.Marshal(m_oChargeReceiveItems);
        _os.Marshal(m_strTaskTheme1);
        _os.Marshal(m_oTheme1TaskID);
        _os.Marshal(m_strTaskTheme2);
        _os.Marshal(m_oTheme2TaskID);
        _os.Marshal(m_wPackageID);
        _os.Marshal(m_dwPackagePrice);
        _os.Marshal(m_oLevelTaskID);
        _os.Marshal(m_oFightingGradeTaskID);
        return os;
    }

    /// <summary>
    /// Reads the fields in the same order as Marshal. The lists are passed without ref, so the
    /// stream fills the instances the constructor made.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_wDayOfLogin);
        _os.UnMarshal(ref m_nLoginReceiveGold);
        _os.UnMarshal(ref m_dwLoginReceiveYuanBao);
        _os.UnMarshal(m_oLoginReceiveItems);
        _os.UnMarshal(ref m_dwChargeCount);
        _os.UnMarshal(ref m_dwDailyChargeCount);
        _os.UnMarshal(ref m_nChargeReceiveGold);
        _os.UnMarshal(ref m_dwChargeReceiveYuanBao);
        _os.UnMarshal(m_oChargeReceiveItems);
        _os.UnMarshal(ref m_strTaskTheme1);
        _os.UnMarshal(m_oTheme1TaskID);
        _os.UnMarshal(ref m_strTaskTheme2);
        _os.UnMarshal(m_oTheme2TaskID);
        _os.UnMarshal(ref m_wPackageID);
        _os.UnMarshal(ref m_dwPackagePrice);
        _os.UnMarshal(m_oLevelTaskID);
        _os.UnMarshal(m_oFightingGradeTaskID);
        return os;
    }
}

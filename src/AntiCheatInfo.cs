/// <summary>
/// Holds two uint detection counters and passes them through a COctetsStream, writing and reading
/// them in the same order. Clone copies the object by that round trip, and Clear sets both counters
/// to zero.
/// </summary>
public class AntiCheatInfo : OBBENOR.CData
{
    public uint m_dwSpeedHackDetectedCount;         //! 当日帐号被外挂检测到次数
    public uint m_dwSpeedHackDetectedTimeoutCount;  //! 当日超时外挂检测次数

    public AntiCheatInfo()
    {
        m_dwSpeedHackDetectedCount = 0;
        m_dwSpeedHackDetectedTimeoutCount = 0;
    }
    public override void Clear()
    {
        m_dwSpeedHackDetectedCount = 0;
        m_dwSpeedHackDetectedTimeoutCount = 0;
    }
    public override OBBENOR.CData CreateData()
    {
        return new global::AntiCheatInfo();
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
    /// Writes the detected count before the timeout count, and UnMarshal reads them back in that
    /// order. Swapping the order on only one side would swap the two values.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_dwSpeedHackDetectedCount);
        _os.Marshal(m_dwSpeedHackDetectedTimeoutCount);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_dwSpeedHackDetectedCount);
        _os.UnMarshal(ref m_dwSpeedHackDetectedTimeoutCount);
        return os;
    }
}

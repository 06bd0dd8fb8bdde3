/*
 * Holds one account's DianJin state as an experience value, a list of DianJinInfo entries, a count
 * and a time, and moves it through a COctetsStream. Marshal and UnMarshal handle the four fields
 * in the same order, and every stream round trip relies on that. Clone reuses the round trip,
 * writing this object to a temporary stream and reading it into a fresh instance from CreateData.
 */
using System.Collections.Generic;
using OBBENOR;
using System;

public class AccountDianJinInfo : CData
{
    public UInt32 m_dwDianJinExp;			//电金经验值
    public List<DianJinInfo> m_oVecDianJinInfo;//电金信息
    public UInt32 m_dwDianJinCount;       // 洗练次数
    public UInt32 m_dwLastDianJinTime;    // 上次洗练时间

    public AccountDianJinInfo()
    {
        m_dwDianJinExp = 0;
        m_oVecDianJinInfo = new List<DianJinInfo>();
        m_dwDianJinCount = 0;
        m_dwLastDianJinTime = 0;
    }

    /// <summary>
    /// Resets values in place. The list instance survives, so anything holding a reference to it
    /// sees it emptied rather than replaced.
    /// </summary>
    public override void Clear()
    {
        m_dwDianJinExp = 0;
        m_oVecDianJinInfo.Clear();
        m_dwDianJinCount = 0;
        m_dwLastDianJinTime = 0;
    }

    public override CData CreateData()
    {
        return new AccountDianJinInfo();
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
        tmp_os.Marshal((UInt32)m_dwDianJinExp);
        tmp_os.Marshal(m_oVecDianJinInfo);
        tmp_os.Marshal((UInt32)m_dwDianJinCount);
        tmp_os.Marshal((UInt32)m_dwLastDianJinTime);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_dwDianJinExp);
        tmp_os.UnMarshal(m_oVecDianJinInfo);
        tmp_os.UnMarshal(ref m_dwDianJinCount);
        tmp_os.UnMarshal(ref m_dwLastDianJinTime);
        return os;
    }

}

/*
 * Tracks talk-ban state: how often and how long others have been banned, who issued a ban along
 * with that account's VIP level, when the ban ends, and a set of account IDs. The six fields
 * travel through a COctetsStream in one fixed order that Marshal and UnMarshal share. Clone copies
 * the record by writing it and reading it back into a new instance.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class ForbidTalkData : CData
{
    // 禁言他人次数
    public byte m_btForbidOtherTalkCount;

    // 禁言他人时间
    public UInt32 m_dwForbidOtherTalkTime;

    // 弹劾者
    public string m_strForbidByAccountName;

    // 弹劾者VIP等级
    public byte m_btForbidByVipLevel;

    // 禁言结束时间戳
    public UInt32 m_dwForbidTalkEndTime;

    // 存储弹劾过自己的玩家列表
    public OBBENOR.SortedSet<UInt64> m_oForbidByAccountList;

	public ForbidTalkData()
	{
        m_btForbidOtherTalkCount = 0;
        m_dwForbidOtherTalkTime = 0;
        m_strForbidByAccountName = string.Empty;
        m_btForbidByVipLevel = 0;
        m_dwForbidTalkEndTime = 0;
        m_oForbidByAccountList = new OBBENOR.SortedSet<UInt64>();
	}

	public override void Clear()
	{
        m_btForbidOtherTalkCount = 0;
        m_dwForbidOtherTalkTime = 0;
        m_strForbidByAccountName = string.Empty;
        m_btForbidByVipLevel = 0;
        m_dwForbidTalkEndTime = 0;
        // The set is emptied in place while the scalar fields and the string are reassigned, so a
        // reference to the set held elsewhere stays valid but becomes empty.
        m_oForbidByAccountList.Clear();
	}

	public override CData CreateData()
	{
		return new ForbidTalkData();
	}

    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_btForbidOtherTalkCount);
        oOs.Marshal(m_dwForbidOtherTalkTime);
        oOs.Marshal(m_strForbidByAccountName);
        oOs.Marshal(m_btForbidByVipLevel);
        oOs.Marshal(m_dwForbidTalkEndTime);
        oOs.Marshal(m_oForbidByAccountList);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_btForbidOtherTalkCount);
        oOs.UnMarshal(ref m_dwForbidOtherTalkTime);
        oOs.UnMarshal(ref m_strForbidByAccountName);
        oOs.UnMarshal(ref m_btForbidByVipLevel);
        oOs.UnMarshal(ref m_dwForbidTalkEndTime);
        // The set is filled in its existing instance; it comes last in the layout, just as it does
        // at the end of Marshal.
        oOs.UnMarshal(m_oForbidByAccountList);
		return os;
	}
}

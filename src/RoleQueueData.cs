/*
 * Describes one role for queueing. It holds the account ID, name, level, guild ID, head image, a
 * score, total and won game counts, and a list of HeroQueueData entries. Marshal and UnMarshal
 * visit these nine fields in one order, with the nested hero list last, and the list is read into
 * the instance the object already owns. PtcM2CReq_QueueEnterSceneConfirm carries a list of these
 * objects.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
public class RoleQueueData : CData
{
    public UInt64 m_qwAccountID;
    public string m_strName;
    public UInt16 m_wLevel;
    public UInt64 m_qwGuildID;
    public UInt32 m_dwHeadImage;
    public UInt32 m_dwTianTiScore;
    public UInt32 m_dwTotalGameCount;
    public UInt32 m_dwWinGameCount;
    public List<HeroQueueData> m_oVecHeroQueueData;
	public RoleQueueData()
	{
        m_qwAccountID = 0;
        // The name starts as an empty string rather than null, and Clear restores the same value.
        m_strName = string.Empty;
        m_wLevel = 0;
        m_qwGuildID = 0;
        m_dwHeadImage = 0;
        m_dwTianTiScore = 0;
        m_dwTotalGameCount = 0;
        m_dwWinGameCount = 0;
        m_oVecHeroQueueData = new List<HeroQueueData>();
	}

	public override void Clear()
	{
        m_qwAccountID = 0;
        m_strName = string.Empty;
        m_wLevel = 0;
        m_qwGuildID = 0;
        m_dwHeadImage = 0;
        m_dwTianTiScore = 0;
        m_dwTotalGameCount = 0;
        m_dwWinGameCount = 0;
        // The hero list is emptied in place rather than replaced, so UnMarshal keeps writing into
        // the same instance.
        m_oVecHeroQueueData.Clear();
	}
    
	
	public override OBBENOR.CData CreateData()
	{
		return new RoleQueueData();
	}

	public override OBBENOR.CData Clone()  
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;	
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{ 
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.Marshal(m_qwAccountID); }
		{ os_.Marshal(m_strName); }
		{ os_.Marshal(m_wLevel); }
		{ os_.Marshal(m_qwGuildID); }
		{ os_.Marshal(m_dwHeadImage); }
		{ os_.Marshal(m_dwTianTiScore); }
		{ os_.Marshal(m_dwTotalGameCount); }
		{ os_.Marshal(m_dwWinGameCount); }
		{ os_.Marshal(m_oVecHeroQueueData); }
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_qwAccountID); }
		{ os_.UnMarshal(ref m_strName); }
		{ os_.UnMarshal(ref m_wLevel); }
		{ os_.UnMarshal(ref m_qwGuildID); }
		{ os_.UnMarshal(ref m_dwHeadImage); }
		{ os_.UnMarshal(ref m_dwTianTiScore); }
		{ os_.UnMarshal(ref m_dwTotalGameCount); }
		{ os_.UnMarshal(ref m_dwWinGameCount); }
		{ os_.UnMarshal(m_oVecHeroQueueData); }
		return os;
	}
}

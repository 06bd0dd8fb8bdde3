/*
 * Three serializable records. TianTiSeasonInfo keeps seven uint counters and two bool flags,
 * TianTiTopAccountArg holds a starting ulong account ID and a uint count, and TianTiTopAccountRes
 * holds a list of TianTiRankAccountData entries. Scalar fields move through the IOctetsStream
 * overloads in declaration order, while the list is handed whole to COctetsStream. Each Clone
 * marshals into a fresh stream and unmarshals into a new instance from CreateData, so a field must
 * appear in both Marshal and UnMarshal at the same position to survive copying.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;
public class TianTiSeasonInfo : CData
{

	public uint m_dwTianTiNian;
	public uint m_dwTianTiSeason;
	public uint m_dwTianTiGameSeq;
	public uint m_dwWinTianTiGameSeq;
	public uint m_dwTianTiScore;
	public uint m_dwMaxTianTiScore;
	/// <summary>
	/// Two independent flags, both false by default and after Clear.
	/// </summary>
	public bool m_bHasGiveGlobalRankReward;
	public bool m_bHasGiveLocalRankReward;
	public uint m_dwFailCount;

	public TianTiSeasonInfo()
	{
		m_dwTianTiNian = (uint)0;
		m_dwTianTiSeason = (uint)0;
		m_dwTianTiGameSeq = (uint)0;
		m_dwWinTianTiGameSeq = (uint)0;
		m_dwTianTiScore = (uint)0;
		m_dwMaxTianTiScore = (uint)0;
		m_bHasGiveGlobalRankReward = (bool)false;
		m_bHasGiveLocalRankReward = (bool)false;
		m_dwFailCount = (uint)0;
	}

	public override void Clear()
	{
		m_dwTianTiNian = (uint)0;
		m_dwTianTiSeason = (uint)0;
		m_dwTianTiGameSeq = (uint)0;
		m_dwWinTianTiGameSeq = (uint)0;
		m_dwTianTiScore = (uint)0;
		m_dwMaxTianTiScore = (uint)0;
		m_bHasGiveGlobalRankReward = (bool)false;
		m_bHasGiveLocalRankReward = (bool)false;
		m_dwFailCount = (uint)0;
	}

	public override CData CreateData()
	{
		return new TianTiSeasonInfo();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// Writes nine values in declaration order, with the two bools between the score fields and
		// the fail count; UnMarshal reads the identical sequence.
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).Marshal(m_dwTianTiNian);
		((IOctetsStream)thisTemp).Marshal(m_dwTianTiSeason);
		((IOctetsStream)thisTemp).Marshal(m_dwTianTiGameSeq);
		((IOctetsStream)thisTemp).Marshal(m_dwWinTianTiGameSeq);
		((IOctetsStream)thisTemp).Marshal(m_dwTianTiScore);
		((IOctetsStream)thisTemp).Marshal(m_dwMaxTianTiScore);
		((IOctetsStream)thisTemp).Marshal(m_bHasGiveGlobalRankReward);
		((IOctetsStream)thisTemp).Marshal(m_bHasGiveLocalRankReward);
		((IOctetsStream)thisTemp).Marshal(m_dwFailCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwTianTiNian);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwTianTiSeason);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwTianTiGameSeq);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwWinTianTiGameSeq);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwTianTiScore);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwMaxTianTiScore);
		((IOctetsStream)thisTemp).UnMarshal(ref m_bHasGiveGlobalRankReward);
		((IOctetsStream)thisTemp).UnMarshal(ref m_bHasGiveLocalRankReward);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwFailCount);
		return os;
	}
}

public class TianTiTopAccountArg : CData
{

	public ulong m_qwBeginAccountID;
	/// <summary>
	/// The count is unsigned, so zero is the smallest value it can hold. This class only carries
	/// the number and sets no bound on it.
	/// </summary>
	public uint m_dwCount;

	public TianTiTopAccountArg()
	{
		m_qwBeginAccountID = (ulong)0;
		m_dwCount = (uint)0;
	}

	public override void Clear()
	{
		m_qwBeginAccountID = (ulong)0;
		m_dwCount = (uint)0;
	}

	public override CData CreateData()
	{
		return new TianTiTopAccountArg();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).Marshal(m_qwBeginAccountID);
		((IOctetsStream)thisTemp).Marshal(m_dwCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).UnMarshal(ref m_qwBeginAccountID);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwCount);
		return os;
	}
}

public class TianTiTopAccountRes : CData
{

	/// <summary>
	/// The constructor creates the list and Clear empties it in place, so the field keeps referring
	/// to the same list object unless outside code assigns a new one.
	/// </summary>
	public List<TianTiRankAccountData> m_oVecTianTiRankAccountData;

	public TianTiTopAccountRes()
	{
		m_oVecTianTiRankAccountData = new List<TianTiRankAccountData>();
	}

	public override void Clear()
	{
		m_oVecTianTiRankAccountData.Clear();
	}

	public override CData CreateData()
	{
		return new TianTiTopAccountRes();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		// The list is passed whole to COctetsStream's collection overload, which determines how
		// its elements are encoded.
		thisTemp.Marshal(m_oVecTianTiRankAccountData);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		// Passes the existing list object rather than assigning a new one, so the stream fills
		// this instance's list.
		thisTemp.UnMarshal(m_oVecTianTiRankAccountData);
		return os;
	}
}

/*
 * Describes one reward tier: an ID, a lower and an upper rank bound, a signed gold amount, an
 * unsigned 64-bit currency amount and an item-to-count map. The fields are serialized in that
 * order. Clone copies a tier through a stream round trip into a new instance. Clear returns every
 * scalar to zero and empties the map in place.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class ZhengBaBonusConf : OBBENOR.CData
{
	public uint m_dwBonusID; //名次ID
	/// <summary>
	/// Nothing in this class checks that the lower bound is at most the upper bound. Both are
	/// stored exactly as decoded.
	/// </summary>
	public uint m_dwMinRank; //下限
	public uint m_dwMaxRank; //上限
	
	/// <summary>
	/// The gold amount is a signed int, while the other amount is a ulong. Each is marshalled with
	/// its own type, so widening either one changes the byte layout the peer must match.
	/// </summary>
	public int m_nBonusGold;
	public ulong m_qwBonusYuanbao;
	/// <summary>
	/// Maps a uint key to a ushort count. SortedDictionary keeps the keys in ascending order and
	/// permits no duplicate keys.
	/// </summary>
	public System.Collections.Generic.SortedDictionary<uint, ushort> m_oBonusItem;
	
	public ZhengBaBonusConf()
	{
		m_dwBonusID = 0;
		m_dwMinRank = 0;
		m_dwMaxRank = 0;
		m_nBonusGold = 0;
		m_qwBonusYuanbao = 0;
		m_oBonusItem = new System.Collections.Generic.SortedDictionary<uint, ushort>();
	}
	
	public override void Clear()
	{
		m_dwBonusID = 0;
		m_dwMinRank = 0;
		m_dwMaxRank = 0;
		m_nBonusGold = 0;
		m_qwBonusYuanbao = 0;
		m_oBonusItem.Clear();
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new ZhengBaBonusConf();
	}
	
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.Marshal(m_dwBonusID);
		OctetStream.Marshal(m_dwMinRank);
		OctetStream.Marshal(m_dwMaxRank);
		OctetStream.Marshal(m_nBonusGold);
		OctetStream.Marshal(m_qwBonusYuanbao);
		OctetStream.Marshal(m_oBonusItem);
		
		return os;
	}
	
	/// <summary>
	/// Scalars are read by ref. The map is passed without ref, so it is filled in place into the
	/// instance created by the constructor.
	/// </summary>
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.UnMarshal(ref m_dwBonusID);
		OctetStream.UnMarshal(ref m_dwMinRank);
		OctetStream.UnMarshal(ref m_dwMaxRank);
		OctetStream.UnMarshal(ref m_nBonusGold);
		OctetStream.UnMarshal(ref m_qwBonusYuanbao);
		OctetStream.UnMarshal(m_oBonusItem);
	
		return os;
	}
}

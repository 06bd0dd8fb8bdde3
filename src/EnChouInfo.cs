/*
 * Holds one EnChouInfo state record: a played count, two byte-keyed maps, today's EEnChouType, a
 * ushort-keyed star map, a type-change count and a day value. All seven fields move through a
 * COctetsStream in one fixed order, and Clone copies by a round trip.
 */
using System.Collections.Generic;
using OBBENOR;

public class EnChouInfo : CData
{
	public int m_nPlayedCount;
    public SortedDictionary<byte, int> m_oLastLevel; /* 已扫荡次数对应的关卡 */
    public SortedDictionary<byte, ulong> m_oCanSaoDang; /* 可以扫荡 */
    public EEnChouType m_eTypeToday;
	public SortedDictionary<ushort, uint> m_oMaxStar;
    public uint m_dwChangeTypeTimes; /* 改变敌人类型次数 */
    public uint m_dwDayPassed;
	public EnChouInfo ()
	{
		m_nPlayedCount = 0 ;
        m_oLastLevel = new SortedDictionary<byte, int>();
        m_oCanSaoDang = new SortedDictionary<byte, ulong>();
        // EECT_YYL is the reset value for today's type, used by both the constructor and Clear.
        m_eTypeToday = EEnChouType.EECT_YYL; 
		m_oMaxStar = new SortedDictionary<ushort, uint> ( ) ;
        m_dwChangeTypeTimes = 0 ;
        m_dwDayPassed = 0 ;
	}

	public override void Clear ()
	{
		m_nPlayedCount = 0 ;
		m_oLastLevel . Clear ( );
		m_oCanSaoDang . Clear ( );
        m_eTypeToday = EEnChouType.EECT_YYL; 
		m_oMaxStar . Clear ( );
        m_dwChangeTypeTimes = 0 ;
        m_dwDayPassed = 0 ;
	}

	public override CData CreateData ()
	{
		return new EnChouInfo ( ) ;
	}

	public override CData Clone ()
	{
		COctetsStream temp = new COctetsStream ( );
		CData clone = CreateData ( );
		// The clone is built from this object's serialized bytes, so it has the same seven fields.
		temp.Marshal ( this );
		temp.UnMarshal ( clone );
		return clone ;
	}

	public override IOctetsStream Marshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		// Scalars and dictionaries are interleaved, and UnMarshal has to follow the same
		// interleaving.
		temp.Marshal ( m_nPlayedCount );
		temp.Marshal ( m_oLastLevel );
		temp.Marshal ( m_oCanSaoDang );
        temp.Marshal(m_eTypeToday);
		temp.Marshal ( m_oMaxStar );
        temp.Marshal(m_dwChangeTypeTimes);
        temp.Marshal(m_dwDayPassed);
		return os ;
	}

	public override IOctetsStream UnMarshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		temp.UnMarshal ( ref m_nPlayedCount );
		// Dictionaries are filled in place, so they must already be allocated, which the
		// constructor does.
		temp.UnMarshal ( m_oLastLevel );
		temp.UnMarshal ( m_oCanSaoDang );
        temp.UnMarshal(ref m_eTypeToday);
		temp.UnMarshal ( m_oMaxStar );
        temp.UnMarshal(ref m_dwChangeTypeTimes);
        temp.UnMarshal(ref m_dwDayPassed);
		return os ;
	}
}

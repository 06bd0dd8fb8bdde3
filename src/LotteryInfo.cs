/*
 * Holds one player's lottery counters and timestamps for the gold, yuanbao, sword-tomb and
 * soul-box draws as a CData record that can be written to and read from a COctetsStream. The
 * constructor and Clear both put all eleven fields back to zero, so a new object and a cleared one
 * look the same. Clone builds its copy by marshalling this object into a fresh stream and
 * unmarshalling it into a new instance from CreateData. Marshal and UnMarshal must therefore walk
 * the fields in the same order.
 */
using OBBENOR;

public class LotteryInfo : CData
{
    // 抽奖免费相关
    public uint m_dwUseGoldCount = 0;    // 金筷抽奖使用次数
    public uint m_dwUseYuanbaoCount = 0;    // 元宝抽奖使用次数
    public uint m_dwLossUseGold = 0;    // 亏欠的金币
    public uint m_dwLossUseYuanbao = 0;    // 亏欠的元宝

    public uint m_dwFreeCount = 0;    // 剩余的免费抽奖次数 
    public uint m_dwLastFreeTime = 0;    // 上次免费抽奖时间 
    public uint m_dwLastYuanbaoFreeTime = 0;    // 上次元宝抽奖时间

    public uint m_dwFreeSwordTombCount = 0; // 剩余的免费剑冢探险次数
    public uint m_dwLastFreeSwordTombTime = 0; // 上次免费剑冢探险时间
    public uint m_dwSwordTombCount = 0;    // 剑冢探险使用次数

    public uint m_dwSoulBoxCount = 0; //聚魂宝箱使用次数

		/// <summary>
		/// Sets every counter and timestamp to zero, the same state that Clear produces.
		/// </summary>
		public LotteryInfo ()
		{
			m_dwUseGoldCount = 0;
			m_dwUseYuanbaoCount = 0;
			m_dwLossUseGold = 0;
			m_dwLossUseYuanbao = 0;
			m_dwFreeCount = 0;
			m_dwLastFreeTime = 0;
			m_dwLastYuanbaoFreeTime = 0;
			m_dwFreeSwordTombCount = 0;
			m_dwLastFreeSwordTombTime = 0;
			m_dwSwordTombCount = 0;
			m_dwSoulBoxCount = 0;
		}
		
		public override void Clear ()
		{
			// 每次清空都赋初值
			m_dwUseGoldCount = 0;
			m_dwUseYuanbaoCount = 0;
			m_dwLossUseGold = 0;
			m_dwLossUseYuanbao = 0;
			m_dwFreeCount = 0;
			m_dwLastFreeTime = 0;
			m_dwLastYuanbaoFreeTime = 0;
			m_dwFreeSwordTombCount = 0;
			m_dwLastFreeSwordTombTime = 0;
			m_dwSwordTombCount = 0;
			m_dwSoulBoxCount = 0;
		}	
		
		public override CData CreateData ()
		{
			return new LotteryInfo ();
		}
		
		/// <summary>
		/// The copy gets only what Marshal writes and UnMarshal reads back. A field that is left
		/// out of either method would be missing from clones or would shift every later field.
		/// </summary>
		public override CData Clone ()
		{
			COctetsStream OctetStream = new COctetsStream ();
			CData NewData = this.CreateData ();

			OctetStream.Marshal( this );
			OctetStream.UnMarshal( NewData );
			return NewData;
		}
	
		/// <summary>
		/// The fields are written one after another with no tags. The order here is the wire
		/// layout, and a receiver that reads it as a LotteryInfo depends on it.
		/// </summary>
		public override IOctetsStream Marshal (IOctetsStream os)
		{
			COctetsStream OctetStream = ( COctetsStream )os;
			OctetStream.Marshal( m_dwUseGoldCount);
			OctetStream.Marshal( m_dwUseYuanbaoCount);
			OctetStream.Marshal( m_dwLossUseGold );
			OctetStream.Marshal( m_dwLossUseYuanbao );
			OctetStream.Marshal( m_dwFreeCount );
			OctetStream.Marshal( m_dwLastFreeTime );
			OctetStream.Marshal( m_dwLastYuanbaoFreeTime );
			OctetStream.Marshal( m_dwFreeSwordTombCount );
			OctetStream.Marshal( m_dwLastFreeSwordTombTime );
			OctetStream.Marshal( m_dwSwordTombCount );
			OctetStream.Marshal( m_dwSoulBoxCount );
			return os;
		}

		/// <summary>
		/// Each value is read by ref straight into its field, in the same order Marshal wrote it.
		/// Reordering, adding or removing a field here without the same change in Marshal would
		/// misread every later value.
		/// </summary>
		public override IOctetsStream UnMarshal (IOctetsStream os)
		{
			COctetsStream OctetStream = ( COctetsStream )os;
			OctetStream.UnMarshal( ref m_dwUseGoldCount );
			OctetStream.UnMarshal( ref m_dwUseYuanbaoCount );
			OctetStream.UnMarshal( ref m_dwLossUseGold );
			OctetStream.UnMarshal( ref m_dwLossUseYuanbao );
			OctetStream.UnMarshal( ref m_dwFreeCount );
			OctetStream.UnMarshal( ref m_dwLastFreeTime );
			OctetStream.UnMarshal( ref m_dwLastYuanbaoFreeTime );
			OctetStream.UnMarshal( ref m_dwFreeSwordTombCount );
			OctetStream.UnMarshal( ref m_dwLastFreeSwordTombTime );
			OctetStream.UnMarshal( ref m_dwSwordTombCount );
			OctetStream.UnMarshal( ref m_dwSoulBoxCount );
			return os;
		}
}

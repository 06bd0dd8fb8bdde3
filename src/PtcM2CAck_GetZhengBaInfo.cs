/*
 * Carries a full snapshot: a BossInfo object, four uint counters, four lists and a trailing uint
 * for the current boss, all serialized in declaration order. Process first registers the boss's
 * account ID and name with the Account object when one exists. It then bundles every field into a
 * GetZhengBaInfoMessage and posts it through the CCore dispatcher. Clear and UnMarshal work on the
 * existing BossInfo and list instances rather than replacing them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GameCore;

public class PtcM2CAck_GetZhengBaInfo : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 362;
	
	public BossInfo m_oBossInfo; //数据
	public uint m_dwBossCurHP; //boss当前血量
	public uint m_dwBossMaxHP; //boss最大血量
	public uint m_dwMaxDamageRank; //伤害最高排名
	public uint m_dwAllDamageRank; //累计伤害排名
	/// <summary>
	/// The four lists are marshalled one after another as separate fields. Nothing in this class
	/// checks that their counts match, so any pairing by index depends on the sender.
	/// </summary>
	public System.Collections.Generic.List<uint> m_oHeroIDs;		// 卡牌Id，顺序不变
	public System.Collections.Generic.List<uint> m_oHeroMaxHP;		// 卡牌最大血量，顺序不变
	public System.Collections.Generic.List<ushort> m_oLevels;	// 等级
	public System.Collections.Generic.List<ushort> m_oStarLevels;// 星级
	public uint m_dwCurBoss; //当前boss何种
	
	public PtcM2CAck_GetZhengBaInfo(): base(PROTOCOL_TYPE)
	{
		m_oBossInfo = new BossInfo();
		m_dwBossCurHP = 0;
		m_dwBossMaxHP = 0;
		m_dwMaxDamageRank = 0;
		m_dwAllDamageRank = 0;
		m_oHeroIDs = new System.Collections.Generic.List<uint>();
		m_oHeroMaxHP = new System.Collections.Generic.List<uint>();
		m_oLevels = new System.Collections.Generic.List<ushort>();
		m_oStarLevels = new System.Collections.Generic.List<ushort>();
		m_dwCurBoss = 0;
	}
	
	/// <summary>
	/// BossInfo and the lists are emptied in place, which keeps the instances created by the
	/// constructor.
	/// </summary>
	public override void Clear()
	{
		m_oBossInfo.Clear();
		m_dwBossCurHP = 0;
		m_dwBossMaxHP = 0;
		m_dwMaxDamageRank = 0;
		m_dwAllDamageRank = 0;
		m_oHeroIDs.Clear();
		m_oHeroMaxHP.Clear();
		m_oLevels.Clear();
		m_oStarLevels.Clear();
		m_dwCurBoss = 0;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CAck_GetZhengBaInfo();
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
		OctetStream.Marshal(m_oBossInfo);
		OctetStream.Marshal(m_dwBossCurHP);
		OctetStream.Marshal(m_dwBossMaxHP);
		OctetStream.Marshal(m_dwMaxDamageRank);
		OctetStream.Marshal(m_dwAllDamageRank);
		OctetStream.Marshal(m_oHeroIDs);
		OctetStream.Marshal(m_oHeroMaxHP);
		OctetStream.Marshal(m_oLevels);
		OctetStream.Marshal(m_oStarLevels);
		OctetStream.Marshal(m_dwCurBoss);
		
		return os;
	}
	
	/// <summary>
	/// Reads must follow Marshal's order exactly: BossInfo, four uints, four lists, then
	/// m_dwCurBoss. Objects and lists are passed without ref, so the stream fills the existing
	/// instances and cannot replace them.
	/// </summary>
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.UnMarshal(m_oBossInfo);
		OctetStream.UnMarshal(ref m_dwBossCurHP);
		OctetStream.UnMarshal(ref m_dwBossMaxHP);
		OctetStream.UnMarshal(ref m_dwMaxDamageRank);
		OctetStream.UnMarshal(ref m_dwAllDamageRank);
		OctetStream.UnMarshal(m_oHeroIDs);
		OctetStream.UnMarshal(m_oHeroMaxHP);
		OctetStream.UnMarshal(m_oLevels);
		OctetStream.UnMarshal(m_oStarLevels);
		OctetStream.UnMarshal(ref m_dwCurBoss);
	
		return os;
	}
	
	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{	
		CCore guicontroller = (CCore) pNetworkCallBack;
		
		// The account-name step is skipped when Account is null, but the message below is still
		// posted in that case.
		if(guicontroller.Account != null)
			guicontroller.Account.AddAccountNameList(m_oBossInfo.m_qwAccountID, m_oBossInfo.m_strBossName);
		
		// The constructor's argument order differs from the wire order. m_dwCurBoss comes before
		// the lists, and m_oHeroMaxHP comes last. Any change here must follow the message's own
		// parameter list.
		GetZhengBaInfoMessage msg = new GetZhengBaInfoMessage(m_oBossInfo, m_dwBossCurHP, m_dwBossMaxHP, m_dwMaxDamageRank,
														  m_dwAllDamageRank, m_dwCurBoss, m_oHeroIDs, m_oLevels,
														  m_oStarLevels, m_oHeroMaxHP);
		guicontroller.MessageDispatcher.PostMessage(msg);
	}
}

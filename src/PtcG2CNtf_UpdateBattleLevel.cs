/*
 * Carries the team's current and previous level, together with current, max and previous stamina
 * values. Process writes only the current level into the account summary. After the level is
 * stored, it asks the notice processor to refresh the growth-fund notice and then the level-reward
 * notice, in that order.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;

//更新战队等级通知
public class PtcG2CNtf_UpdateBattleLevel : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 121;

	//当前战队等级
	public ushort m_wCurBattleLevel = 0;
	//当前体力值
	public uint m_dwCurTiLi = 0;
	//最大体力值
	public uint m_dwMaxTiLi = 0;
	//上次战队等级
	public ushort m_wLastBattleLevel = 0;
	//上次体力值
	public uint m_dwLastTiLi = 0;
	//上次最大体力值
	public uint m_dwLastMaxTiLi = 0;

	public PtcG2CNtf_UpdateBattleLevel() : base( PROTOCOL_TYPE ) {
	}

	public override void Clear()
	{
		m_wCurBattleLevel = 0;
		m_dwCurTiLi = 0;
		m_dwMaxTiLi = 0;
		m_wLastBattleLevel = 0;
		m_dwLastTiLi = 0;
		m_dwLastMaxTiLi = 0;
	}

	public override bool IsCanCache()
	{
		// Returns true, as the other fixed-size messages here do; messages that carry lists or
		// info objects keep the base behaviour.
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateBattleLevel();
	}

	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData tmpData = this.CreateData();
		tmpStream.Marshal( (CData)this );
		tmpStream.UnMarshal( tmpData );
		return tmpData;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
	
		// Six fields are written in a fixed order: current level, current and max stamina, last
		// level, then last and last-max stamina. UnMarshal must mirror this exactly, because
		// 16-bit and 32-bit fields are mixed.
		aOs.Marshal( m_wCurBattleLevel );
		aOs.Marshal( m_dwCurTiLi );
		aOs.Marshal( m_dwMaxTiLi );
		aOs.Marshal( m_wLastBattleLevel );
		aOs.Marshal( m_dwLastTiLi );
		aOs.Marshal( m_dwLastMaxTiLi );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{		
		COctetsStream aOs = (COctetsStream)os;
		
		aOs.UnMarshal( ref m_wCurBattleLevel );
		aOs.UnMarshal( ref m_dwCurTiLi );
		aOs.UnMarshal( ref m_dwMaxTiLi );
		aOs.UnMarshal( ref m_wLastBattleLevel );
		aOs.UnMarshal( ref m_dwLastTiLi );
		aOs.UnMarshal( ref m_dwLastMaxTiLi );

		return os;
	}

	public override void Process( INetworkCallBack pNetworkCallBack,uint dwTcpLinkID )
	{
		CCore pCore = (CCore)pNetworkCallBack;
		int nLastBattleLevel = pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel;
		pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel = m_wCurBattleLevel;

		pCore.NoticeProcessor.UpdateGrowthFundNotice();

		pCore.NoticeProcessor.UpdateLevelReward();
	}
}
//@PROTOCOL_END

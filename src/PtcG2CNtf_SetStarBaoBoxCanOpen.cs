/*
 * Tells the client that one star box, picked by chapter, difficulty and index, may now be opened.
 * Process looks up the box list for that chapter and difficulty in the campaign data and sets that
 * entry's state to can-open.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;

//设置StarBaoBox可以开启通知
public class PtcG2CNtf_SetStarBaoBoxCanOpen : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 484;

	//章节ID
	public ushort m_wChapterID = 0;
	//难度
	public ushort m_wDifficult = 0;
	//宝箱序号
	public ushort m_wIndex = 0;

	public PtcG2CNtf_SetStarBaoBoxCanOpen() : base( PROTOCOL_TYPE ) {
	}

	public override void Clear()
	{
		m_wChapterID = 0;
		m_wDifficult = 0;
		m_wIndex = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_SetStarBaoBoxCanOpen();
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
	
		// Three 16-bit fields are written in the order chapter, difficulty, index, and UnMarshal
		// must read them in the same order.
		aOs.Marshal( m_wChapterID );
		aOs.Marshal( m_wDifficult );
		aOs.Marshal( m_wIndex );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
		
		aOs.UnMarshal( ref m_wChapterID );
		aOs.UnMarshal( ref m_wDifficult );
		aOs.UnMarshal( ref m_wIndex );

		return os;
	}

	public override void Process( INetworkCallBack pNetworkCallBack,uint dwTcpLinkID )
	{
		CCore pCore = (CCore)pNetworkCallBack;
		// m_wIndex is used directly as the list position, so index 0 marks the first box returned
		// for that chapter and difficulty.
		pCore.GetCampaign().GetStarBaoBoxInfo(m_wChapterID, m_wDifficult)[m_wIndex].m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_CAN_OPEN;
	}
}
//@PROTOCOL_END

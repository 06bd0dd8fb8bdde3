/*
 * Hands a server-sent WuShuangInfo to the core's WuShuang processor. When the core returns no
 * processor, the message is ignored.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;

//更新无双信息通知
public class PtcG2CNtf_UpdateWuShuangInfo : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 312;

	//无双信息
	public WuShuangInfo m_oWuShuangInfo = new WuShuangInfo();

	public PtcG2CNtf_UpdateWuShuangInfo() : base( PROTOCOL_TYPE ) {
	}

	public override void Clear()
	{
	m_oWuShuangInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateWuShuangInfo();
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
	
		aOs.Marshal( m_oWuShuangInfo );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
		
		// The info is read into the object created with the message, and Clear resets that same
		// object.
		aOs.UnMarshal( m_oWuShuangInfo );

		return os;
	}

	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		CCore oCore = pNetworkCallBack as CCore;
		WuShuangProcessor oWuShuangProcessor = oCore.GetWuShuang();
		// A null processor is the only early exit, and the info is passed on as received.
		if (oWuShuangProcessor == null) 
		{
			return;
		}
		//更新无双信息
		oWuShuangProcessor.UpdateWuShuangInfo(m_oWuShuangInfo);
	}
}
//@PROTOCOL_END

/*
 * Carries one 32-bit keep-time value from the server and, when processed, hands it to the current
 * scene.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;

//场景持续时间通知（更好的写法，是通知所有剩余时间，服务器提供一个结束时间，客户端自己同步）
public class PtcG2CNtf_SetSceneKeepTime : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 794;

	//场景剩余持续时间（毫秒）
	public uint m_dwKeepTime = 0;

	public PtcG2CNtf_SetSceneKeepTime() : base( PROTOCOL_TYPE ) {
	}

	public override void Clear()
	{
		m_dwKeepTime = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_SetSceneKeepTime();
	}

	public override CData Clone()
	{
		// Clone round-trips this message through a fresh stream into a new instance, so it stays
		// correct only while Marshal and UnMarshal handle the same fields in the same order.
		COctetsStream tmpStream = new COctetsStream();
		CData tmpData = this.CreateData();
		tmpStream.Marshal( (CData)this );
		tmpStream.UnMarshal( tmpData );
		return tmpData;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
	
		aOs.Marshal( m_dwKeepTime );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{		
		COctetsStream aOs = (COctetsStream)os;
		
		aOs.UnMarshal( ref m_dwKeepTime );

		return os;
	}

	public override void Process( INetworkCallBack pNetworkCallBack,uint dwTcpLinkID )
	{
		CCore pCore = (CCore)pNetworkCallBack;		
		// A keep-time that arrives while no scene is loaded is dropped rather than stored for a
		// later scene.
		if(pCore.Scene == null)
			return;

		pCore.Scene.SetSceneKeepTime(m_dwKeepTime);
	}
}
//@PROTOCOL_END

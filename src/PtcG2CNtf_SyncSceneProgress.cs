/*
 * Passes the server's region and group progress to the room scene controller through SetProgress.
 * The region-clear message writes two controller fields directly, but this one goes through the
 * controller's method. The message is ignored when no scene is loaded or the controller is of
 * another type.
 */
using System;
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;

//同步线路进度通知
public class PtcG2CNtf_SyncSceneProgress : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 650;

	//完成region Index
	public uint m_dwRegionIndex = 0;
	//完成group Index
	public uint m_dwGroupIndex = 0;

	public PtcG2CNtf_SyncSceneProgress() : base( PROTOCOL_TYPE ) {
	}

	public override void Clear()
	{
		m_dwRegionIndex = 0;
		m_dwGroupIndex = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_SyncSceneProgress();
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
	
		aOs.Marshal( m_dwRegionIndex );
		aOs.Marshal( m_dwGroupIndex );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{		
		COctetsStream aOs = (COctetsStream)os;
		
		aOs.UnMarshal( ref m_dwRegionIndex );
		aOs.UnMarshal( ref m_dwGroupIndex );

		return os;
	}

	public override void Process( INetworkCallBack pNetworkCallBack,uint dwTcpLinkID )
	{
		CCore pCore = (CCore)pNetworkCallBack;		
		if(pCore.Scene == null)
			return;

		// The is-check guards the as-cast, so the cast does not yield null here. The uint indices
		// are narrowed to int, so 4294967295 would arrive as -1.
		if(pCore.Scene.SceneController is CRoomSceneController)
		{
			(pCore.Scene.SceneController as CRoomSceneController).SetProgress((int)m_dwRegionIndex, (int)m_dwGroupIndex);
		}
	}
}
//@PROTOCOL_END

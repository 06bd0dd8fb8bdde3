/*
 * Records on the room scene controller the region and group indices that the server reports as
 * cleared. Process does nothing when no scene is loaded or when the current controller is not a
 * CRoomSceneController.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;

//通知 region全部完成
public class PtcG2CNtf_SyncRegionClear : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 651;

	//完成region index
	public uint m_dwRegionIndex = 0;
	//完成 group index
	public uint m_dwGroupIndex = 0;

	public PtcG2CNtf_SyncRegionClear() : base( PROTOCOL_TYPE ) {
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
		return new PtcG2CNtf_SyncRegionClear();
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
	
		// Region is written first and then group, each as 32 bits, and UnMarshal reads them in
		// this order.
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

		// The indices are cast from uint to int when stored, so a value above int.MaxValue wraps
		// to a negative number; for example, 4294967295 becomes -1.
		if(pCore.Scene.SceneController is CRoomSceneController)
		{
			(pCore.Scene.SceneController as CRoomSceneController).m_nServerCompleteRegion = (int)m_dwRegionIndex;
			(pCore.Scene.SceneController as CRoomSceneController).m_nServerCompleteGroup = (int)m_dwGroupIndex;
		}
	}
}
//@PROTOCOL_END

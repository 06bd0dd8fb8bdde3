/*
 * Announces entry into a scene and carries the scene ID, map ID, server time and an entry-info
 * block. Process initialises CSecTime from the server time first and then has the core enter the
 * scene, so the time is set before OnEnterScene runs.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;
using core.unit;

//进入场景通知
public class PtcR2CNtf_EnterScene : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 118;

	//场景ID
	public ulong m_qwSceneID = 0;
	//地图ID
	public ushort m_wMapID = 0;
	//当前服务器时间
	public uint m_dwCurServerTime = 0;
	//进入场景通知信息
	public NtfEnterSceneInfo m_oNtfEnterSceneInfo = null;

	public PtcR2CNtf_EnterScene() : base( PROTOCOL_TYPE ) {
		// The entry-info object is created in the constructor, so Clear and UnMarshal, which both
		// use it directly, do not see the null the field starts with.
		m_oNtfEnterSceneInfo = new NtfEnterSceneInfo();
	}

	public override void Clear()
	{
		m_qwSceneID = 0;
		m_wMapID = 0;
		m_dwCurServerTime = 0;
		m_oNtfEnterSceneInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcR2CNtf_EnterScene();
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
	
		// The wire order is a 64-bit scene ID, a 16-bit map ID, a 32-bit server time and then the
		// entry-info block; UnMarshal mirrors this order.
		aOs.Marshal( m_qwSceneID );
		aOs.Marshal( m_wMapID );
		aOs.Marshal( m_dwCurServerTime );
		aOs.Marshal( m_oNtfEnterSceneInfo );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{		
		COctetsStream aOs = (COctetsStream)os;
		
		aOs.UnMarshal( ref m_qwSceneID );
		aOs.UnMarshal( ref m_wMapID );
		aOs.UnMarshal( ref m_dwCurServerTime );
		aOs.UnMarshal( m_oNtfEnterSceneInfo );

		return os;
	}

	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		//初始化时间
		OBBENOR.CSecTime.Init(m_dwCurServerTime);
		string mapName = ((CCore)pNetworkCallBack).MapTableMgr.GetMapResource(m_wMapID);
		((CCore)pNetworkCallBack).OnEnterScene(m_qwSceneID, m_wMapID, m_oNtfEnterSceneInfo);
	}
}
//@PROTOCOL_END

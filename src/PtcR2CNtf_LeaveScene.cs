/*
 * Tells the core to leave a scene by passing the scene ID, map ID and account ID straight to
 * OnLeaveScene, along with two fixed flags, false and then true.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;

//离开场景通知
public class PtcR2CNtf_LeaveScene : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 138;

	//场景ID
	public ulong m_qwSceneID = 0;
	//地图ID
	public ushort m_wMapID = 0;
	//账号ID
	public ulong m_qwAccountID = 0;

	public PtcR2CNtf_LeaveScene() : base( PROTOCOL_TYPE ) {
	}

	public override void Clear()
	{
		m_qwSceneID = 0;
		m_wMapID = 0;
		m_qwAccountID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcR2CNtf_LeaveScene();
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
	
		// The fields travel as a 64-bit scene ID, a 16-bit map ID and a 64-bit account ID, and
		// UnMarshal reads them back in the same order.
		aOs.Marshal( m_qwSceneID );
		aOs.Marshal( m_wMapID );
		aOs.Marshal( m_qwAccountID );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
		
		aOs.UnMarshal( ref m_qwSceneID );
		aOs.UnMarshal( ref m_wMapID );
		aOs.UnMarshal( ref m_qwAccountID );

		return os;
	}

	/// <summary>
	/// Unlike the enter and scene-progress messages, this Process has no null checks and uses a
	/// direct cast, so the callback must be a CCore.
	/// </summary>
	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		((CCore)pNetworkCallBack).OnLeaveScene(m_qwSceneID, m_wMapID, m_qwAccountID, false, true);
	}
}
//@PROTOCOL_END

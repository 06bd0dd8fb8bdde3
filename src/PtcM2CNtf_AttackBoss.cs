/*
 * Wraps one AttackBoss object as its whole payload. Process casts the callback to CCore and passes
 * that object to GetZhengBa().AddAttackBoss. Clear and UnMarshal both work on the single instance
 * created in the constructor.
 */
using System.Runtime.InteropServices;
using GameCore;

public class PtcM2CNtf_AttackBoss : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 355;
	
	public AttackBoss m_oAttackBoss; //挑战boss
	
	public PtcM2CNtf_AttackBoss(): base(PROTOCOL_TYPE)
	{
		m_oAttackBoss = new AttackBoss();
	}
	
	public override void Clear()
	{
		m_oAttackBoss.Clear();
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_AttackBoss();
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
		OctetStream.Marshal(m_oAttackBoss);
		
		return os;
	}
	
	/// <summary>
	/// m_oAttackBoss is passed without ref, so the stream fills the existing object in place rather
	/// than swapping in a new one.
	/// </summary>
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.UnMarshal(m_oAttackBoss);
	
		return os;
	}
	
	/// <summary>
	/// The cast throws InvalidCastException unless the callback is a CCore.
	/// </summary>
	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{	
		CCore guicontroller = (CCore) pNetworkCallBack;
		guicontroller.GetZhengBa().AddAttackBoss(m_oAttackBoss);
	}
}

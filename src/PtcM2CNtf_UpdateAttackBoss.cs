/*
 * Carries a list of AttackBoss entries as its only payload. Process casts the callback to CCore
 * and hands the list to GetZhengBa().UpdateAttackBoss. The constructor's list instance is kept:
 * Clear empties it and UnMarshal fills it in place.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GameCore;

public class PtcM2CNtf_UpdateAttackBoss : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 653;
	
	public System.Collections.Generic.List<AttackBoss> m_oVecAttackBoss;
	
	public PtcM2CNtf_UpdateAttackBoss(): base(PROTOCOL_TYPE)
	{
		m_oVecAttackBoss = new System.Collections.Generic.List<AttackBoss>();
	}
	
	public override void Clear()
	{
		m_oVecAttackBoss.Clear();
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_UpdateAttackBoss();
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
		OctetStream.Marshal(m_oVecAttackBoss);
		
		return os;
	}
	
	/// <summary>
	/// The list is passed without ref, so decoding changes the existing list's contents rather than
	/// the reference stored in the field.
	/// </summary>
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.UnMarshal(m_oVecAttackBoss);
	
		return os;
	}
	
	/// <summary>
	/// The list is handed over as the same reference this object holds, and the cast requires the
	/// callback to be a CCore.
	/// </summary>
	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{	
		CCore guicontroller = (CCore) pNetworkCallBack;
		guicontroller.GetZhengBa().UpdateAttackBoss(m_oVecAttackBoss);
	}
}

/*
 * Protocol type 172 carrying a list of mail IDs. Process passes the whole list to the account's
 * mail bag for deletion and posts no dispatcher message, unlike the acknowledgement types.
 */
using System.Collections.Generic;
using GameCore;

public class PtcG2CNtf_DeleteMail : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 172u;

	public List<uint> m_oMailIDList;

	public PtcG2CNtf_DeleteMail()
		: base(172u)
	{
		m_oMailIDList = new List<uint>();
	}

	public override void Clear()
	{
		m_oMailIDList.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CNtf_DeleteMail();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		cOctetsStream.Marshal((OBBENOR.CData)this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os2 = (COctetsStream)os;
		os2.Marshal(m_oMailIDList);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// The constructor's list is reused as the read target, so Clear empties it and a later
		// UnMarshal fills that same object.
		cOctetsStream.UnMarshal(m_oMailIDList);
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CSingletonCore.Instance().Core.GetAccount().MailBag.DeleteMail(m_oMailIDList);
	}
}

/*
 * Protocol type 169 carrying one mail ID. On receipt, Process tells the account's mail bag that
 * the mail was read, then posts a ReadMailMessage, which carries no data, to the core dispatcher.
 */
using GameCore;

public class PtcG2CAck_ReadMail : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 169u;

	public uint m_dwMailID;

	public PtcG2CAck_ReadMail()
		: base(169u)
	{
		m_dwMailID = 0u;
	}

	public override void Clear()
	{
		m_dwMailID = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_ReadMail();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_dwMailID);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwMailID);
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// Both steps go through CSingletonCore rather than the pNetworkCallBack argument, and the
		// mail bag is updated before the message is posted.
		CSingletonCore.Instance().Core.GetAccount().MailBag.ReadMail(m_dwMailID);
		ReadMailMessage dataMessage = new ReadMailMessage();
		CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(dataMessage);
	}
}

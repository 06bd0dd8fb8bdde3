/*
 * Protocol type 167 carrying a new MailDataInfo and the highest mail ID. In order, Process adds
 * the mail to the account's mail bag, clears the bag's auto-receive state, posts an AddMailMessage
 * with the max ID and refreshes the mail notice.
 */
using GameCore;

public class PtcM2CNtf_AddMail : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 167u;

	public MailDataInfo m_oNewMail;

	public uint m_dwMaxMailID;

	public PtcM2CNtf_AddMail()
		: base(167u)
	{
		m_oNewMail = new MailDataInfo();
		m_dwMaxMailID = 0u;
	}

	public override void Clear()
	{
		m_oNewMail.Clear();
		m_dwMaxMailID = 0u;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_AddMail();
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
		cOctetsStream.Marshal((OBBENOR.CData)m_oNewMail);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_dwMaxMailID);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// The nested mail is decoded into the instance made in the constructor, and before the max
		// ID, which mirrors the order Marshal writes them.
		cOctetsStream.UnMarshal((OBBENOR.CData)m_oNewMail);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwMaxMailID);
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// This cast throws InvalidCastException unless the callback object is a CCore.
		CCore cCore = (CCore)pNetworkCallBack;
		cCore.Account.MailBag.AddMail(m_dwMaxMailID, m_oNewMail);
		cCore.Account.MailBag.ClearAutoReceive();
		AddMailMessage dataMessage = new AddMailMessage(m_dwMaxMailID);
		cCore.MessageDispatcher.PostMessage(dataMessage);
		cCore.NoticeProcessor.UpdateMailNotice();
	}
}

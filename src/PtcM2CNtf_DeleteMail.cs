/*
 * Protocol type 756 carrying one mail ID. Process removes that mail from the account's mail bag
 * and refreshes the mail notice, posting no dispatcher message.
 */
using GameCore;

public class PtcM2CNtf_DeleteMail : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 756u;

	public uint m_dwMailID;

	public PtcM2CNtf_DeleteMail()
		: base(756u)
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
		return new PtcM2CNtf_DeleteMail();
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
		// The core comes from the callback argument, not from CSingletonCore, so the cast throws
		// InvalidCastException if the callback is not a CCore; the notice is refreshed only after
		// the bag has changed.
		CCore cCore = (CCore)pNetworkCallBack;
		cCore.Account.MailBag.DeleteMail(m_dwMailID);
		cCore.NoticeProcessor.UpdateMailNotice();
	}
}

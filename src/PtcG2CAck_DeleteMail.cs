/*
 * Protocol type 171 carrying a mail ID and an error code. On receipt, Process removes that mail
 * from the account's mail bag only when the code is ECRC_SUCCESS. It then posts a
 * DeleteMailMessage with the code to the core dispatcher in every case, so listeners also learn of
 * failures.
 */
using GameCore;

public class PtcG2CAck_DeleteMail : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 171u;

	public uint m_dwMailID;

	public ECliRetCode m_eErrCode;

	public PtcG2CAck_DeleteMail()
		: base(171u)
	{
		m_dwMailID = 0u;
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_dwMailID = 0u;
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_DeleteMail();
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
		cOctetsStream.Marshal(m_eErrCode);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwMailID);
		cOctetsStream.UnMarshal(ref m_eErrCode);
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// A failed deletion leaves the local mail bag untouched; for example, any error code other
		// than ECRC_SUCCESS skips DeleteMail but still reaches the message below.
		if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
		{
			CSingletonCore.Instance().Core.GetAccount().MailBag.DeleteMail(m_dwMailID);
		}
		DeleteMailMessage dataMessage = new DeleteMailMessage(m_eErrCode);
		CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(dataMessage);
	}
}

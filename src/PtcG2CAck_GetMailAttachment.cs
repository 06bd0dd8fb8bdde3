/*
 * Protocol type 174 carrying a list of mail IDs and an error code. Process removes every listed
 * mail from the account's mail bag, then posts a GetMailAttachmentMessage carrying the code, so
 * the list decides what is removed locally.
 */
using System.Collections.Generic;
using GameCore;

public class PtcG2CAck_GetMailAttachment : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 174u;

	public List<uint> m_oMailIDList;

	public ECliRetCode m_eErrCode;

	public PtcG2CAck_GetMailAttachment()
		: base(174u)
	{
		m_oMailIDList = new List<uint>();
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_oMailIDList.Clear();
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_GetMailAttachment();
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
		os2.Marshal(m_eErrCode);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(m_oMailIDList);
		cOctetsStream.UnMarshal(ref m_eErrCode);
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// This path does not test m_eErrCode before deleting, so whatever IDs arrive are passed to
		// the mail bag even alongside an error code; the message is posted either way.
		CSingletonCore.Instance().Core.GetAccount().MailBag.DeleteMail(m_oMailIDList);
		GetMailAttachmentMessage dataMessage = new GetMailAttachmentMessage(m_eErrCode);
		CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(dataMessage);
	}
}

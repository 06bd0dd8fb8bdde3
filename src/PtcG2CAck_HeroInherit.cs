/*
 * Decodes protocol type 525, whose only field is a result code written by Marshal and read by
 * UnMarshal; Clone copies it through a fresh stream.
 */
using OBBENOR;

// 英雄传承结果通知
public class PtcG2CAck_HeroInherit : CProtocol
{
    public const uint PROTOCOL_TYPE = 525u;
    public ECliRetCode m_eErrCode;
    public PtcG2CAck_HeroInherit() : base(PROTOCOL_TYPE)
	{
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}
	public override void Clear()
	{
        // Reset to ECRC_SUCCESS, matching the constructor.
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcG2CAck_HeroInherit();
    }
	public override CData Clone()
	{
		COctetsStream oCOctetsStream = new COctetsStream();
		CData kCData = CreateData();
		oCOctetsStream.Marshal((CData)this);
		oCOctetsStream.UnMarshal(kCData);
		return kCData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        oCOctetsStream.Marshal(m_eErrCode);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        oCOctetsStream.UnMarshal(ref m_eErrCode);
		return os;
	}
    /// <summary>
    /// The empty override means the decoded m_eErrCode is not acted on when this message is
    /// processed.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
    }
};

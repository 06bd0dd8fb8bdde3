/*
 * Decodes protocol type 773, whose only field is a result code that Marshal writes and UnMarshal
 * reads back; Clone copies it by round-tripping through a fresh stream.
 */
using OBBENOR;

public class PtcG2CAck_HeroDecompose : CProtocol
{
    // 英雄分解回复
    public const uint PROTOCOL_TYPE = 773u;
    public ECliRetCode m_eErrCode;
    public PtcG2CAck_HeroDecompose() : base(PROTOCOL_TYPE)
	{
        // ECRC_SUCCESS is the default in both the constructor and Clear.
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}
	public override void Clear()
	{
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcG2CAck_HeroDecompose();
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
    /// Overridden with an empty body, so receiving this message changes no client state and posts
    /// no message.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
    }
};

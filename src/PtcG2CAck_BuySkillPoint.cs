/*
 * Decodes protocol type 161, a result code followed by a ushort purchase count; Process stores the
 * count on the account and then posts a BuySkillPointMessage carrying the result code through the
 * core's MessageDispatcher.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_BuySkillPoint : CProtocol
{
    public const uint PROTOCOL_TYPE = 161u;
    public ECliRetCode m_eErrCode;
    /// <summary>
    /// ushort, so the count ranges 0 to 65535.
    /// </summary>
    public ushort m_wBuySkillPointTimes;     // 已购买的次数
    public PtcG2CAck_BuySkillPoint() : base(PROTOCOL_TYPE)
	{
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wBuySkillPointTimes = 0;
	}
	public override void Clear()
	{
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wBuySkillPointTimes = 0;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcG2CAck_BuySkillPoint();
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
        ((IOctetsStream)oCOctetsStream).Marshal(m_wBuySkillPointTimes);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        oCOctetsStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_wBuySkillPointTimes);
		return os;
	}
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore oCore = (CCore)pNetworkCallBack;
        // The count is stored whatever m_eErrCode holds, and before the message is built, so it is
        // already in place when PostMessage is called.
        oCore.Account.UpdateTodaySkillBuyCount(m_wBuySkillPointTimes);
        // The message is built from the result code alone.
        BuySkillPointMessage oMessage = new BuySkillPointMessage(m_eErrCode);
        oCore.MessageDispatcher.PostMessage(oMessage);
    }
};

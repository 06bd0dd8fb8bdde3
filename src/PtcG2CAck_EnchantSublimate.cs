/*
 * Decodes protocol type 752: a result code, a uint hero id and a ushort new sublimate level, in
 * that order. Process records the new level only on success and refreshes the enchant notice for
 * the hero in every case.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_EnchantSublimate : CProtocol
{
    public const uint PROTOCOL_TYPE = 752u;
    public ECliRetCode m_eResult;
    public uint m_dwRoleID;     // 升华附魂的英雄ID
    /// <summary>
    /// ushort, so 0 to 65535; 0 is both the default and what Clear sets.
    /// </summary>
    public ushort m_wNewSublimateLevel;     // 新升华等级
    public PtcG2CAck_EnchantSublimate() : base(PROTOCOL_TYPE)
	{
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwRoleID = 0u;
        m_wNewSublimateLevel = 0;
	}
	public override void Clear()
	{
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwRoleID = 0u;
        m_wNewSublimateLevel = 0;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcG2CAck_EnchantSublimate();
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
        oCOctetsStream.Marshal(m_eResult);
        ((IOctetsStream)oCOctetsStream).Marshal(m_dwRoleID);
        ((IOctetsStream)oCOctetsStream).Marshal(m_wNewSublimateLevel);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        oCOctetsStream.UnMarshal(ref m_eResult);
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwRoleID);
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_wNewSublimateLevel);
		return os;
	}
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore oCore = (CCore)pNetworkCallBack;
        // On any other code the level is ignored, so a failed reply leaves HeroDevelop untouched
        // by this handler.
        if (m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            oCore.Account.HeroDevelop.OnSublimateSuccess(m_dwRoleID, m_wNewSublimateLevel);
        }
        // Reaches the core through CSingletonCore rather than the oCore cast above, and runs on
        // failure as well as on success.
        CSingletonCore.Instance().Core.NoticeProcessor.UpdateEnchantNotice(m_dwRoleID);
    }
};

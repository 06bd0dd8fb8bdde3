/*
 * Updates the client's first-charge reward data: two ulong counters and a sorted set of uint
 * records travel in a fixed order through Marshal and UnMarshal, and Process copies all three into
 * the account's charge info.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_ChargeRewardChange : CProtocol
{
    public const uint PROTOCOL_TYPE = 433u;
	
	public ulong m_qwFirstChargeTotalReward;
	public ulong m_qwFirstChargeHasReward;
	/// <summary>
	/// Created in the constructor and emptied by Clear; it is never reallocated in this class.
	/// </summary>
	public SortedSet<uint> m_oSetFirstChargeRecord;
	
    public  PtcG2CNtf_ChargeRewardChange() : base(PROTOCOL_TYPE)
	{
	    m_qwFirstChargeTotalReward = 0;
	    m_qwFirstChargeHasReward = 0;
	    m_oSetFirstChargeRecord = new SortedSet<uint>();
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_qwFirstChargeTotalReward = 0;
	    m_qwFirstChargeHasReward = 0;
	    m_oSetFirstChargeRecord.Clear();
	}

    public override CData CreateData()
    {
        return new PtcG2CNtf_ChargeRewardChange();
    }
    /// <summary>
    /// Round-trips through a new COctetsStream to build the copy.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oKey = new COctetsStream();
        CData        dResult = CreateData();
        oKey.Marshal(this);
        oKey.UnMarshal(dResult);
        return dResult;
    }
    // –Ú¡–ªØ£¨ πÕ˘os ÷–µƒøÈ°ﬂœ¬¡Ë“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		// UnMarshal reads the same three fields in this exact order; changing one side alone
		// shifts every later field.
		oStream.Marshal(m_qwFirstChargeTotalReward);
		oStream.Marshal(m_qwFirstChargeHasReward);
		oStream.Marshal(m_oSetFirstChargeRecord);
		
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		oStream.UnMarshal(ref m_qwFirstChargeTotalReward);
		oStream.UnMarshal(ref m_qwFirstChargeHasReward);
		oStream.UnMarshal(m_oSetFirstChargeRecord);
		
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
		pCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwFirstChargeHasReward = m_qwFirstChargeHasReward;
		pCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwFirstChargeTotalReward = m_qwFirstChargeTotalReward;
		// The account receives a reference to this protocol's set, not a copy, so clearing or
		// refilling this object afterwards changes the account's record too.
		pCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_oSetFirstChargeRecord = m_oSetFirstChargeRecord;
    }
}

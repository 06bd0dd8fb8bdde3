/*
 * A notice with no payload that only raises the account summary's m_bIsNeedReInit flag when
 * processed.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_ReInit : CProtocol
{
    public const uint PROTOCOL_TYPE = 469u;
	
    public  PtcG2CNtf_ReInit() : base(PROTOCOL_TYPE)
	{
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	}

    /// <summary>
    /// Returns true; the empty Clear leaves nothing to reset.
    /// </summary>
    public override bool IsCanCache() { return true; }
    public override CData CreateData()
    {
        return new PtcG2CNtf_ReInit();
    }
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
        // No fields are written or read, so both stream methods return the stream unchanged.
        COctetsStream oStream = (COctetsStream)os;
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
		// Sets the flag to true; nothing in this class resets it.
		pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_bIsNeedReInit = true;
    }
}

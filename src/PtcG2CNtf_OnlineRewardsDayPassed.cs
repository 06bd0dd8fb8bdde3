/*
 * A notice with no payload: Marshal and UnMarshal move no bytes, and Process tells the account's
 * online rewards that a day has passed.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_OnlineRewardsDayPassed : CProtocol
{
    public const uint PROTOCOL_TYPE = 705u;
	
    public  PtcG2CNtf_OnlineRewardsDayPassed() : base(PROTOCOL_TYPE)
	{
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	}

    /// <summary>
    /// Returns true; with no fields, Clear has nothing to reset.
    /// </summary>
    public override bool IsCanCache() { return true; }
    public override CData CreateData()
    {
        return new PtcG2CNtf_OnlineRewardsDayPassed();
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
		// Casting a null callback gives null instead of throwing, so this chain of checks skips
		// the call when the core, its account or the account's online rewards is missing.
		if (pCore != null && pCore.Account != null && pCore.Account.OnlineRewards != null)
		{
			pCore.Account.OnlineRewards.OnDayPassed();
		}
    }
}

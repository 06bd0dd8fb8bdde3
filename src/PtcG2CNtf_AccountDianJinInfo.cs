/*
 * Carries one AccountDianJinInfo record: UnMarshal fills the single field from a COctetsStream,
 * and Process hands that same instance to the core's DianJinProcessor.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_AccountDianJinInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 407u;
	
	public AccountDianJinInfo m_oAccountDianJinInfo;
	
    public  PtcG2CNtf_AccountDianJinInfo() : base(PROTOCOL_TYPE)
	{
	    // Created once here; Clear and UnMarshal refill this instance in place instead of
	    // replacing it.
	    m_oAccountDianJinInfo = new AccountDianJinInfo();
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_oAccountDianJinInfo.Clear();
	}

    public override CData CreateData()
    {
        return new PtcG2CNtf_AccountDianJinInfo();
    }
    /// <summary>
    /// Copies by writing this object into a fresh stream and reading it back into a new instance
    /// from CreateData, so the copy holds only what Marshal writes.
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
        oStream.Marshal(m_oAccountDianJinInfo);
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(m_oAccountDianJinInfo);
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		// The explicit cast throws if the callback is not a CCore.
		CCore pCore = (CCore)pNetworkCallBack;
        pCore.DianJinProcessor.UpdateDianJinState(m_oAccountDianJinInfo);
    }
}

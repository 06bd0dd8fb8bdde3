/*
 * Sends the number of days since account creation as one uint; Process stores it through the
 * account's UpdateDayAbsoluteFromCreate and then refreshes the activity, limited-time level-up and
 * theme shop notices.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateAbsoluteDayFromCreate : CProtocol
{
    public const uint PROTOCOL_TYPE = 460u;
	
	public uint m_dwAbsoluteDayFromCreate;
	
    public  PtcG2CNtf_UpdateAbsoluteDayFromCreate() : base(PROTOCOL_TYPE)
	{
	    m_dwAbsoluteDayFromCreate = 0;
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_dwAbsoluteDayFromCreate = 0;
	}

    /// <summary>
    /// Returns true; Clear resets the single day count to zero.
    /// </summary>
    public override bool IsCanCache() { return true; }
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateAbsoluteDayFromCreate();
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
		
		// The only field; UnMarshal reads it back as the same uint.
		oStream.Marshal(m_dwAbsoluteDayFromCreate);
		
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		oStream.UnMarshal(ref m_dwAbsoluteDayFromCreate);
		
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
		
		// The account is updated first, so the three notice refreshes that follow run after the
		// new day count is in place.
		pCore.GetAccount().UpdateDayAbsoluteFromCreate(m_dwAbsoluteDayFromCreate);
        pCore.NoticeProcessor.UpdateActivityNotice();
        pCore.NoticeProcessor.UpdateLimitTimeLevelUpNotice();
        pCore.NoticeProcessor.UpdateThemeShopNotice();
    }
}

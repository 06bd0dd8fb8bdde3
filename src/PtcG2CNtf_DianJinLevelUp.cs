/*
 * Holds a level change as four uint values, the old level, the new level, TiLi and gold, which
 * Marshal writes and UnMarshal reads in that order.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_DianJinLevelUp : CProtocol
{
    public const uint PROTOCOL_TYPE = 552u;
	
	public uint m_dwOldDianJinLevel;
	public uint m_dwDianJinLevel;
	public uint m_dwTiLi;
	public uint m_dwGold;
	
    public  PtcG2CNtf_DianJinLevelUp() : base(PROTOCOL_TYPE)
	{
	    m_dwOldDianJinLevel = 0;
	    m_dwDianJinLevel = 0;
	    m_dwTiLi = 0;
	    m_dwGold = 0;
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_dwOldDianJinLevel = 0;
	    m_dwDianJinLevel = 0;
	    m_dwTiLi = 0;
	    m_dwGold = 0;
	}

    /// <summary>
    /// Returns true; the classes here that lack this override keep the base class answer.
    /// </summary>
    public override bool IsCanCache() { return true; }
    public override CData CreateData()
    {
        return new PtcG2CNtf_DianJinLevelUp();
    }
    /// <summary>
    /// The copy passes through the wire format, so it matches only because Marshal and UnMarshal
    /// list the same four fields in the same order.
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
		
		oStream.Marshal(m_dwOldDianJinLevel);
		oStream.Marshal(m_dwDianJinLevel);
		oStream.Marshal(m_dwTiLi);
		oStream.Marshal(m_dwGold);
		
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		// Each value is read through a ref parameter straight into its field.
		oStream.UnMarshal(ref m_dwOldDianJinLevel);
		oStream.UnMarshal(ref m_dwDianJinLevel);
		oStream.UnMarshal(ref m_dwTiLi);
		oStream.UnMarshal(ref m_dwGold);
		
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
    }
}

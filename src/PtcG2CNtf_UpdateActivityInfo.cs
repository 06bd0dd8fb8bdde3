/*
 * Replaces the client's activity data: UnMarshal fills one ActivityInfo instance, and Process
 * passes it to the account's UpdateActivityInfo before refreshing the activity notice.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateActivityInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 458u;
	
	public ActivityInfo m_oActivityInfo;
	
    public  PtcG2CNtf_UpdateActivityInfo() : base(PROTOCOL_TYPE)
	{
	    // Allocated once; Clear and UnMarshal refill it in place.
	    m_oActivityInfo = new ActivityInfo();
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_oActivityInfo.Clear();
	}

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateActivityInfo();
    }
    /// <summary>
    /// Copies by marshalling into a new stream and unmarshalling into a fresh instance from
    /// CreateData.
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
        oStream.Marshal(m_oActivityInfo);
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(m_oActivityInfo);
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
		
		// The account receives this object's own ActivityInfo, and the notice refresh runs only
		// after that update.
		pCore.GetAccount().UpdateActivityInfo(m_oActivityInfo);
        pCore.NoticeProcessor.UpdateActivityNotice();
    }
}

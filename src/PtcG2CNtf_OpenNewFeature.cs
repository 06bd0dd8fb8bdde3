/*
 * Announces newly opened features as a list of EOpenFeature values; Process walks the list in
 * order, adding each value to the account's open-feature collection and refreshing that feature's
 * notice.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_OpenNewFeature : CProtocol
{
    public const uint PROTOCOL_TYPE = 477u;
	
	/// <summary>
	/// Passed as is to UnMarshal, which fills this instance; Clear empties it. With an empty list
	/// Process does nothing.
	/// </summary>
	public System.Collections.Generic.List<EOpenFeature> m_oFeature;
	
    public  PtcG2CNtf_OpenNewFeature() : base(PROTOCOL_TYPE)
	{
	    m_oFeature = new System.Collections.Generic.List<EOpenFeature>();
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_oFeature.Clear();
	}

    public override CData CreateData()
    {
        return new PtcG2CNtf_OpenNewFeature();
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
		
		oStream.Marshal(m_oFeature);
		
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		oStream.UnMarshal(m_oFeature);
		
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
		for (int i = 0; i < m_oFeature.Count; i++)
        {
            EOpenFeature eFeature = m_oFeature[i];
            // Each feature is added before its notice is refreshed, so UpdateOpenFeature runs with
            // the collection already holding it; a value received twice is passed to Add twice.
            pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oOpenFeature.Add(eFeature);
            pCore.NoticeProcessor.UpdateOpenFeature(eFeature);
        }
    }
}

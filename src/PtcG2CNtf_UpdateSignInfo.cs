/*
 * Updates sign-in data with a ushort sign count and a byte today flag; Process passes both to the
 * account's UpdateSignInfo, then refreshes the sign notice.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateSignInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 448u;
	
	public ushort m_wSignCount;
	/// <summary>
	/// A byte rather than a bool, passed unchanged to UpdateSignInfo.
	/// </summary>
	public byte m_btTodaySign;
	
    public  PtcG2CNtf_UpdateSignInfo() : base(PROTOCOL_TYPE)
	{
	    m_wSignCount = 0;
	    m_btTodaySign = 0;
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_wSignCount = 0;
	    m_btTodaySign = 0;
	}

    public override bool IsCanCache() { return true; }
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateSignInfo();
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
		
		// The count is written before the byte; UnMarshal reads them in the same order, so
		// swapping either side would misread both.
		oStream.Marshal(m_wSignCount);
		oStream.Marshal(m_btTodaySign);
		
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		oStream.UnMarshal(ref m_wSignCount);
		oStream.UnMarshal(ref m_btTodaySign);
		
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
		
		// The account update comes before the notice refresh, so UpdateSignNotice runs after the
		// new values are passed on.
		pCore.GetAccount().UpdateSignInfo(m_wSignCount, m_btTodaySign);
		pCore.NoticeProcessor.UpdateSignNotice();
    }
}

/*
 * Carries a dialog title and content as two strings, which Marshal writes and UnMarshal reads
 * title first.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_ShowDialog : CProtocol
{
    public const uint PROTOCOL_TYPE = 719u;
	
	public string m_strTitle;
	public string m_strContent;
	
    public  PtcG2CNtf_ShowDialog() : base(PROTOCOL_TYPE)
	{
	    // Both strings start as string.Empty instead of null, and Clear restores that.
	    m_strTitle = string.Empty;
	    m_strContent = string.Empty;
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_strTitle = string.Empty;
	    m_strContent = string.Empty;
	}

    /// <summary>
    /// Returns true; Clear puts both fields back to their constructor values.
    /// </summary>
    public override bool IsCanCache() { return true; }
    public override CData CreateData()
    {
        return new PtcG2CNtf_ShowDialog();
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
		
		oStream.Marshal(m_strTitle);
		oStream.Marshal(m_strContent);
		
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		// Each string is read through a ref parameter, so the field is assigned a new string
		// rather than changed in place.
		oStream.UnMarshal(ref m_strTitle);
		oStream.UnMarshal(ref m_strContent);
		
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
    }
}

/*
 * Passes a single byte first-login value to the account's UpdateFirstLogin when processed.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateFirstLogin : CProtocol
{
    public const uint PROTOCOL_TYPE = 457u;
	
	/// <summary>
	/// A byte, not a bool, so it can carry any value from 0 to 255; this class passes it on as is.
	/// </summary>
	public byte m_btFirstLogin;
	
    public  PtcG2CNtf_UpdateFirstLogin() : base(PROTOCOL_TYPE)
	{
	    m_btFirstLogin = 0;
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_btFirstLogin = 0;
	}

    /// <summary>
    /// Returns true; Clear resets the byte to zero.
    /// </summary>
    public override bool IsCanCache() { return true; }
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateFirstLogin();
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
		
		// One byte written; UnMarshal reads the same single byte.
		oStream.Marshal(m_btFirstLogin);
		
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		oStream.UnMarshal(ref m_btFirstLogin);
		
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
		
		// The explicit cast throws if the callback is not a CCore.
		pCore.GetAccount().UpdateFirstLogin(m_btFirstLogin);
    }
}

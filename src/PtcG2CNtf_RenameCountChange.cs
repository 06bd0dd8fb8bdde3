/*
 * Carries the account's rename count as one ushort and, in Process, overwrites the count kept in
 * the account's main data.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_RenameCountChange : CProtocol
{
    public const uint PROTOCOL_TYPE = 490u;
	
	/// <summary>
	/// A ushort, so the count stays within 0 to 65535.
	/// </summary>
	public ushort m_wRenameCount;
	
    public  PtcG2CNtf_RenameCountChange() : base(PROTOCOL_TYPE)
	{
	    m_wRenameCount = 0;
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_wRenameCount = 0;
	}

    /// <summary>
    /// Returns true; Clear resets the single field to zero.
    /// </summary>
    public override bool IsCanCache() { return true; }
    public override CData CreateData()
    {
        return new PtcG2CNtf_RenameCountChange();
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
		
		// Written as a ushort; UnMarshal must read the same type to stay aligned.
		oStream.Marshal(m_wRenameCount);
		
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		oStream.UnMarshal(ref m_wRenameCount);
		
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
		
		// Plain overwrite: the received value replaces the local one, with no comparison or
		// increment.
		pCore.Account.AccountInfo.m_oAccountMainData.m_wRenameCount = m_wRenameCount;
    }
}

/*
 * Delivers the full AccountInfo record to the client core: UnMarshal fills one reused AccountInfo
 * instance and Process passes it to the core's OnFirstAccountInfo.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_FirstAccountInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 109u;
	
	public AccountInfo m_oAccountInfo;
	
    public  PtcG2CNtf_FirstAccountInfo() : base(PROTOCOL_TYPE)
	{
	    // Allocated once; Clear and UnMarshal work on this same instance.
	    m_oAccountInfo = new AccountInfo();
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_oAccountInfo.Clear();
	}

    public override CData CreateData()
    {
        return new PtcG2CNtf_FirstAccountInfo();
    }
    /// <summary>
    /// Builds the copy by marshalling into a new stream and unmarshalling into a fresh instance.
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
        oStream.Marshal(m_oAccountInfo);
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(m_oAccountInfo);
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
        
        // The core receives this object's own AccountInfo instance rather than a copy made here.
        pCore.OnFirstAccountInfo(m_oAccountInfo);
    }
}

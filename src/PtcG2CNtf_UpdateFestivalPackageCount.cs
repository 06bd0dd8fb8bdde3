/*
 * Delivers a sorted map from ushort keys to ushort counts for festival packages; Process installs
 * the map in the account's main data.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateFestivalPackageCount : CProtocol
{
    public const uint PROTOCOL_TYPE = 760u;
	
	/// <summary>
	/// Created once, emptied by Clear and filled by UnMarshal; as a SortedDictionary its keys stay
	/// in ascending order.
	/// </summary>
	public System.Collections.Generic.SortedDictionary<ushort, ushort> m_oFestivalPackageCount;
	
    public  PtcG2CNtf_UpdateFestivalPackageCount() : base(PROTOCOL_TYPE)
	{
	    m_oFestivalPackageCount = new System.Collections.Generic.SortedDictionary<ushort, ushort>();
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_oFestivalPackageCount.Clear();
	}

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateFestivalPackageCount();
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
		
		oStream.Marshal(m_oFestivalPackageCount);
		
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		oStream.UnMarshal(m_oFestivalPackageCount);
		
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
		
		// Assigns the reference, not a copy: after this the account and this protocol object share
		// one dictionary, so clearing or refilling this object also changes the account's counts.
		pCore.Account.AccountInfo.m_oAccountMainData.m_oFestivalPackageCount = m_oFestivalPackageCount;
    }
}

/*
 * Reports the result of a welfare request with a result code and a people count; Process records
 * the count in the account's fund info only when the code is ECRC_SUCCESS and then refreshes the
 * growth notice.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_GetNationalWelfare : CProtocol
{
    public const uint PROTOCOL_TYPE = 568u;
	
	public ECliRetCode m_eResult;
	public uint m_dwPeopleCount;
	
    public  PtcG2CNtf_GetNationalWelfare() : base(PROTOCOL_TYPE)
	{
	    // Defaults to ECRC_SUCCESS, so an instance that was never filled reads as a success.
	    m_eResult = ECliRetCode.ECRC_SUCCESS;
	    m_dwPeopleCount = 0;
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_eResult = ECliRetCode.ECRC_SUCCESS;
	    m_dwPeopleCount = 0;
	}

    public override bool IsCanCache() { return true; }
    public override CData CreateData()
    {
        return new PtcG2CNtf_GetNationalWelfare();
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
		
		// The enum goes first and the count second; UnMarshal must keep this order.
		oStream.Marshal(m_eResult);
		oStream.Marshal(m_dwPeopleCount);
		
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		oStream.UnMarshal(ref m_eResult);
		oStream.UnMarshal(ref m_dwPeopleCount);
		
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
		
		if(m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
    		pCore.Account.AccountInfo.m_oAccountMainData.m_oFundInfo.m_oNationalWelfare.Add(m_dwPeopleCount);
    	}
    	// Runs on both success and failure, since it sits outside the result check.
    	pCore.NoticeProcessor.UpdateGrowthPlayNotice();
    }
}

/*
 * Holds a TianTi season result: scene id, whether the enemy left, a win flag, a battle reward
 * drop, the reward score, the current TianTi score, level-up reward drops keyed by uint, and a
 * matched-queue flag, moved by Marshal and UnMarshal in declaration order.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_TianTiSeasonResult : CProtocol
{
    public const uint PROTOCOL_TYPE = 623u;
	
	public ulong m_qwSceneID;
	public bool m_bIsEnemyLeave;
	public bool m_bIsWin;
	/// <summary>
	/// Reference fields such as this drop info and the level-up map are allocated once and emptied
	/// in place by Clear; the value fields reset to zero or false.
	/// </summary>
	public BattleDropInfo m_oBattleRewardDropInfo;
	/// <summary>
	/// Signed, unlike the unsigned current score below, so it can carry a negative value.
	/// </summary>
	public int m_nRewardScore;
	public uint m_dwCurTianTiScore;
	/// <summary>
	/// Sorted by key, so its entries come out in ascending key order when enumerated.
	/// </summary>
	public System.Collections.Generic.SortedDictionary<uint, BattleDropInfo> m_oMapLevelUpRewardDropInfo;
	public bool m_bMatchedRoleQueue;
	
    public  PtcG2CNtf_TianTiSeasonResult() : base(PROTOCOL_TYPE)
	{
	    m_qwSceneID = 0;
	    m_bIsEnemyLeave = false;
	    m_bIsWin = false;
	    m_oBattleRewardDropInfo = new BattleDropInfo();
	    m_nRewardScore = 0;
	    m_dwCurTianTiScore = 0;
	    m_oMapLevelUpRewardDropInfo = new System.Collections.Generic.SortedDictionary<uint, BattleDropInfo>();
	    m_bMatchedRoleQueue = false;
	}
	
	// º˙¬º–ÕÕ¯¬Á“Ï≥£“™«Û
    public override void Clear()
	{	
	    m_qwSceneID = 0;
	    m_bIsEnemyLeave = false;
	    m_bIsWin = false;
	    m_oBattleRewardDropInfo.Clear();
	    m_nRewardScore = 0;
	    m_dwCurTianTiScore = 0;
	    m_oMapLevelUpRewardDropInfo.Clear();
	    m_bMatchedRoleQueue = false;
	}

    public override CData CreateData()
    {
        return new PtcG2CNtf_TianTiSeasonResult();
    }
    /// <summary>
    /// The copy comes from a marshal and unmarshal round trip, so a field added to the class must
    /// be added to both stream methods to survive it.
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
		
		oStream.Marshal(m_qwSceneID);
		oStream.Marshal(m_bIsEnemyLeave);
		oStream.Marshal(m_bIsWin);
		oStream.Marshal(m_oBattleRewardDropInfo);
		oStream.Marshal(m_nRewardScore);
		oStream.Marshal(m_dwCurTianTiScore);
		oStream.Marshal(m_oMapLevelUpRewardDropInfo);
		oStream.Marshal(m_bMatchedRoleQueue);
		
        return os;
    }
    // ∑¥–Ú¡–ªØ£¨ √ø¥Œµ˜”√∂º”–“ª∏ˆø…”√µƒøÈ£¨Œ¬¡≈£®ObjectPool£©
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
		
		oStream.UnMarshal(ref m_qwSceneID);
		oStream.UnMarshal(ref m_bIsEnemyLeave);
		oStream.UnMarshal(ref m_bIsWin);
		oStream.UnMarshal(m_oBattleRewardDropInfo);
		oStream.UnMarshal(ref m_nRewardScore);
		oStream.UnMarshal(ref m_dwCurTianTiScore);
		oStream.UnMarshal(m_oMapLevelUpRewardDropInfo);
		oStream.UnMarshal(ref m_bMatchedRoleQueue);
		
        return os;
    }
    public override void  Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore pCore = (CCore)pNetworkCallBack;
    }
}

/*
 * Holds the outcome of a SaoDang run: a result code, account experience values, battle drop
 * entries, and reward item groups, serialized in that order. All three lists are created in the
 * constructor and emptied by Clear, never replaced, because UnMarshal fills the existing list
 * objects without ref. Nothing here checks that the lists have matching lengths.
 */
#region auto generated 2015-02-10 16:35:48

using System.Collections.Generic;
using OBBENOR;


/// <summary>
/// 结果
/// </summary>
public class SaoDangRes : CData
{
    /// <summary>
    /// Result code; it defaults to success and is reset to success by Clear.
    /// </summary>
    public ECliRetCode m_eResult;

    /// <summary>
    /// 战斗获得的账号经验值
    /// </summary>
    public List<uint> m_oVecAccountExp;

    /// <summary>
    /// 战斗战利品信息
    /// </summary>
    public List<BattleDropInfo> m_oVecBattleDropInfo;

    /// <summary>
    /// 扫荡奖励
    /// </summary>
    public List<List<ItemDBData>> m_oVecVecSaoDangReward;


    public SaoDangRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oVecAccountExp = new List<uint>();
        m_oVecBattleDropInfo = new List<BattleDropInfo>();
        // Outer list of inner item lists, so each outer entry can hold any number of ItemDBData,
        // including none.
        m_oVecVecSaoDangReward = new List<List<ItemDBData>>();
    }
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oVecAccountExp.Clear();
        m_oVecBattleDropInfo.Clear();
        // Clear empties only the outer list; the inner lists are dropped, not cleared one by one.
        m_oVecVecSaoDangReward.Clear();

    }

    public override CData CreateData()
    {
        return new SaoDangRes();
    }
	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
		CData _d = CreateData();
		os.Marshal(this);
		os.UnMarshal(_d);
		
        return _d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_eResult);
        _os.Marshal(m_oVecAccountExp);
        _os.Marshal(m_oVecBattleDropInfo);
        // The nested list is written after the flat lists, and UnMarshal must read it at the same
        // position.
        _os.Marshal(m_oVecVecSaoDangReward);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_eResult);
        _os.UnMarshal(m_oVecAccountExp);
        _os.UnMarshal(m_oVecBattleDropInfo);
        _os.UnMarshal(m_oVecVecSaoDangReward);

        return os;
    }



}

#endregion

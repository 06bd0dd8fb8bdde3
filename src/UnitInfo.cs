/*
 * Holds the data needed to sync one battle unit: identity, account link, appearance, position and
 * facing, bullet owner, faction, HP values and account name. All 13 fields are serialized in
 * declaration order, and UnMarshal must read them in that same order. HeroInfo and FloatVector3
 * are created once and reset in place by Clear. Clone copies the unit by a stream round trip.
 */
#region auto generated 2015-02-10 16:34:28

using OBBENOR;


/// <summary>
/// 同步战斗角色所需信息
/// </summary>
public class UnitInfo : CData
{
    /// <summary>
    /// 单位ID
    /// </summary>
    public uint m_dwUnitID;

    /// <summary>
    /// 是否已经在场景中
    /// </summary>
    public bool m_bIsInScene;

    /// <summary>
    /// 账号ID，玩家角色才有
    /// </summary>
    public ulong m_qwAccountID;

    /// <summary>
    /// 角色表ID
    /// </summary>
    public uint m_dwRoleTemplateID;

    /// <summary>
    /// 英雄外观信息
    /// </summary>
    public HeroInfo m_oHeroInfo;

    /// <summary>
    /// 坐标
    /// </summary>
    public FloatVector3 m_oPos;

    /// <summary>
    /// 朝向
    /// </summary>
    public float m_fFaceTo;

    /// <summary>
    /// 子弹单位，主人ID
    /// </summary>
    public uint m_dwBulletOwnerID;

    /// <summary>
    /// 阵营ID
    /// </summary>
    public ushort m_wFactionID;

    /// <summary>
    /// HP上限
    /// </summary>
    public int m_nMaxHP;

    /// <summary>
    /// 当前HP
    /// </summary>
    public int m_nHP;

    /// <summary>
    /// 最大心灵防护值
    /// </summary>
    public int m_nTolerance;

    /// <summary>
    /// 玩家的账号名称
    /// </summary>
    public string m_strAccountName;


    /// <summary>
    /// The account name starts as an empty string rather than null, so Marshal always has a string
    /// to write.
    /// </summary>
    public UnitInfo()
    {
        m_dwUnitID = 0;
        m_bIsInScene = false;
        m_qwAccountID = 0L;
        m_dwRoleTemplateID = 0;
        // Allocated here because Clear and UnMarshal both work on the existing objects and never
        // create new ones.
        m_oHeroInfo = new HeroInfo();
        m_oPos = new FloatVector3();
        m_fFaceTo = 0.0f;
        m_dwBulletOwnerID = 0;
        m_wFactionID = 0;
        m_nMaxHP = 0;
        m_nHP = 0;
        // Neither Clear nor UnMarshal compares m_nHP with m_nMaxHP; both values are taken as
        // received.
        m_nTolerance = 0;
        m_strAccountName = string.Empty;

    }
    public override void Clear()
    {
        m_dwUnitID = 0;
        m_bIsInScene = false;
        m_qwAccountID = 0L;
        m_dwRoleTemplateID = 0;
        m_oHeroInfo.Clear();
        m_oPos.Clear();
        m_fFaceTo = 0.0f;
        m_dwBulletOwnerID = 0;
        m_wFactionID = 0;
        m_nMaxHP = 0;
        m_nHP = 0;
        m_nTolerance = 0;
        m_strAccountName = string.Empty;

    }

    public override CData CreateData()
    {
        return new UnitInfo();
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
        _os.Marshal(m_dwUnitID);
        _os.Marshal(m_bIsInScene);
        // 64-bit account ID; it is 0 for units that the field comment says have no account.
        _os.Marshal(m_qwAccountID);
        _os.Marshal(m_dwRoleTemplateID);
        _os.Marshal(m_oHeroInfo);
        _os.Marshal(m_oPos);
        _os.Marshal(m_fFaceTo);
        _os.Marshal(m_dwBulletOwnerID);
        _os.Marshal(m_wFactionID);
        _os.Marshal(m_nMaxHP);
        _os.Marshal(m_nHP);
        _os.Marshal(m_nTolerance);
        // The string is written last; UnMarshal reads it through ref, which replaces the reference
        // instead of filling an existing object.
        _os.Marshal(m_strAccountName);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_dwUnitID);
        _os.UnMarshal(ref m_bIsInScene);
        _os.UnMarshal(ref m_qwAccountID);
        _os.UnMarshal(ref m_dwRoleTemplateID);
        _os.UnMarshal(m_oHeroInfo);
        _os.UnMarshal(m_oPos);
        _os.UnMarshal(ref m_fFaceTo);
        _os.UnMarshal(ref m_dwBulletOwnerID);
        _os.UnMarshal(ref m_wFactionID);
        _os.UnMarshal(ref m_nMaxHP);
        _os.UnMarshal(ref m_nHP);
        _os.UnMarshal(ref m_nTolerance);
        _os.UnMarshal(ref m_strAccountName);

        return os;
    }



}

#endregion

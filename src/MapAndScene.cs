/*
 * Defines the records that carry map configuration, scene entry and scene finish data, each with a
 * binary layout written to and read from a COctetsStream. Every class keeps the same pattern: the
 * constructor allocates nested objects and containers, Clear resets values while reusing those
 * objects, Marshal writes fields in a fixed order, and UnMarshal reads them back in that same
 * order into the existing objects. Clone round-trips an instance through a fresh stream into a new
 * instance from CreateData. MapCfg also loads its NPC wave table on demand through the core
 * singleton and caches it.
 */
using System.Collections.Generic;
using OBBENOR;
/// <summary>
/// Result record for finishing a scene; its whole payload is a single enum value.
/// </summary>
public class FinishSceneRes : CData {
    /// <summary>
    /// Starts as ECRC_SUCCESS, so a new or cleared instance reads as success until UnMarshal
    /// overwrites it.
    /// </summary>
    public ECliRetCode m_eResult;
    public FinishSceneRes() {
            m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    /// <summary>
    /// Restores the constructor default rather than a zero value, which keeps a reused instance
    /// looking the same as a new one.
    /// </summary>
    public override void Clear(){
            m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData() {
        return new FinishSceneRes();
    }

    /// <summary>
    /// Copies by serialization: this instance is written into a new stream and then read back into
    /// a blank instance from CreateData. The copy holds only what Marshal writes, and nested
    /// objects are rebuilt rather than shared. A field left out of Marshal or UnMarshal comes back
    /// at its constructor default.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData t = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(t);
        return t;
    }
    /// <summary>
    /// The cast means any IOctetsStream that is not a COctetsStream throws InvalidCastException.
    /// The same stream is returned so calls can be chained.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        os_i.Marshal(m_eResult);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        os_i.UnMarshal(ref m_eResult);
        return os;
    }
};
/// <summary>
/// Configuration record for one map, covering camera, spawn points, unlock rules, costs, drops,
/// music, hero and enemy positions, and buff lists. Besides the serialized fields it has read-only
/// accessors and a cached, on-demand NPC wave table.
/// </summary>
public class MapCfg : CData {
    public ushort m_wMapID;
    public EMapType m_eMapType;
    public string m_strMapName;
    public FloatVector3 m_oCameraParam;
    public float m_fCameraMaxDistance;
    public string m_strCameraCutScene;
    public FloatVector3 m_oBornPosition;
    public float m_fBornFaceTo;
    public FloatVector3 m_oArenaBornPosition;
    public ushort m_wChapterID;
    public ushort m_wPrerequisiteChapterID;
    public ushort m_wPrerequisiteChapterDifficulty;
    public ushort m_wPrerequisiteLevel;
    public string m_strMapResource;
    public string m_strNpcWavePath;
    public ECampaignMissionType m_eCampaignMissionType;
    public ushort m_wDifficulty;
    public ushort m_wDailyLimit;
    public uint m_dwEnterTiLiCost;
    public uint m_dwFinishTiLiCost;
    public ushort m_wFirstPassDropID;
    public ushort m_wMainDropID;
    public ushort m_wMinorDropID;
    public ushort m_wGuaranteeDropID;
    public ushort m_wExtraMainDropID;
    public uint m_dwHeroExp;
    public string m_strDesc;
    public List<string> m_oVecRewardStarCondition;
    public List<uint> m_oVecMaybeDropItemID;
    public uint m_dwDestroyKeepTime;
    public ushort m_wBossID;
    public ushort m_wFightStartType;
    public ushort m_wFightStartTime;
    public List<ItemDBData> m_oVecSaoDangReward;
    public string m_strBackgoundMusic;
    public string m_strBossMusic;
    public ushort m_wLoadingBGIndex;
    public uint m_dwKeepTime;
    public float m_fHeroFaceTo;
    public FloatVector3 m_oHeroPosition1;
    public FloatVector3 m_oHeroPosition2;
    public FloatVector3 m_oHeroPosition3;
    public FloatVector3 m_oHeroPosition4;
    public float m_fEnemyFaceTo;
    public FloatVector3 m_oEnemyPosition1;
    public FloatVector3 m_oEnemyPosition2;
    public FloatVector3 m_oEnemyPosition3;
    public FloatVector3 m_oEnemyPosition4;
    public string m_strMissionName;
    public bool m_bWinOnTimeout;
    public bool m_bAllowUserChooseHero;
    public List<uint> m_oSpeicifiedHeroes;
    public uint m_dwInitSP;
    public ushort m_wLowHpBuffID;
    public ushort m_wLowHpBuffLevel;
    public uint m_dwRecommendPower;
    public uint m_dwCoolDownTime;
    public uint m_dwMinFightingGrade;
    public uint m_dwFirstRewardYuanBao;
    public bool m_bStarToCancelCutScene;
    public List<ushort> m_oInitBuffForHero;
    public List<ushort> m_oEnterSceneBuffForHero;
    public List<ushort> m_oEnterSceneBuffForNPC;
    public uint m_dwArenaCenterNpc;
    public FloatVector3 m_oCenterNpcPosition;
    public float m_fCenterNpcFaceTo;
    /// <summary>
    /// Not set by the constructor, not reset by Clear, and not serialized. It is 0 on a new or
    /// cloned instance and keeps whatever value it was given across Clear.
    /// </summary>
    public int IndexInChapter;

    /// <summary>
    /// Every FloatVector3 and list is allocated here because UnMarshal and Clear work on these
    /// objects in place and would fail on null references.
    /// </summary>
    public MapCfg() {
        m_wMapID = (ushort)(0);
            m_eMapType = EMapType.EMT_HOME;
            m_strMapName = string.Empty;
            
            m_oCameraParam= new FloatVector3();
            m_fCameraMaxDistance = (float)(0);
            m_strCameraCutScene = string.Empty;
            
            m_oBornPosition= new FloatVector3();
            m_fBornFaceTo = (float)(0);
            
            m_oArenaBornPosition= new FloatVector3();
            m_wChapterID = (ushort)(0);
            m_wPrerequisiteChapterID = (ushort)(0);
            m_wPrerequisiteChapterDifficulty = (ushort)(0);
            m_wPrerequisiteLevel = (ushort)(0);
            m_strMapResource = string.Empty;
            m_strNpcWavePath = string.Empty;
            m_eCampaignMissionType = ECampaignMissionType.ECMT_INVALID;
            m_wDifficulty = (ushort)(0);
            m_wDailyLimit = (ushort)(0);
            m_dwEnterTiLiCost = (uint)(0);
            m_dwFinishTiLiCost = (uint)(0);
            m_wFirstPassDropID = (ushort)(0);
            m_wMainDropID = (ushort)(0);
            m_wMinorDropID = (ushort)(0);
            m_wGuaranteeDropID = (ushort)(0);
            m_wExtraMainDropID = (ushort)(0);
            m_dwHeroExp = (uint)(0);
            m_strDesc = string.Empty;
            
            m_oVecRewardStarCondition=new List<string>();
            
            m_oVecMaybeDropItemID=new List<uint>();
            m_dwDestroyKeepTime = (uint)(0);
            m_wBossID = (ushort)(0);
            m_wFightStartType = (ushort)(0);
            m_wFightStartTime = (ushort)(0);
            
            m_oVecSaoDangReward=new List<ItemDBData>();
            m_strBackgoundMusic = string.Empty;
            m_strBossMusic = string.Empty;
            m_wLoadingBGIndex = (ushort)(0);
            m_dwKeepTime = (uint)(0);
            m_fHeroFaceTo = (float)(0);
            
            m_oHeroPosition1= new FloatVector3();
            
            m_oHeroPosition2= new FloatVector3();
            
            m_oHeroPosition3= new FloatVector3();
            
            m_oHeroPosition4= new FloatVector3();
            m_fEnemyFaceTo = (float)(0);
            
            m_oEnemyPosition1= new FloatVector3();
            
            m_oEnemyPosition2= new FloatVector3();
            
            m_oEnemyPosition3= new FloatVector3();
            
            m_oEnemyPosition4= new FloatVector3();
            m_strMissionName = string.Empty;
            m_bWinOnTimeout = (bool)(false);
            m_bAllowUserChooseHero = (bool)(false);
            
            m_oSpeicifiedHeroes=new List<uint>();
            m_dwInitSP = (uint)(0);
            m_wLowHpBuffID = (ushort)(0);
            m_wLowHpBuffLevel = (ushort)(0);
            m_dwRecommendPower = (uint)(0);
            m_dwCoolDownTime = (uint)(0);
            m_dwMinFightingGrade = (uint)(0);
            m_dwFirstRewardYuanBao = (uint)(0);
            m_bStarToCancelCutScene = (bool)(false);
            
            m_oInitBuffForHero=new List<ushort>();
            
            m_oEnterSceneBuffForHero=new List<ushort>();
            
            m_oEnterSceneBuffForNPC=new List<ushort>();
            m_dwArenaCenterNpc = (uint)(0);
            
            m_oCenterNpcPosition= new FloatVector3();
            m_fCenterNpcFaceTo = (float)(0);
    }
    /// <summary>
    /// Resets scalars and strings to the constructor values. Nested vectors and lists are emptied
    /// through their own Clear instead of being replaced, so references handed out earlier, for
    /// example through BornPosition or RewardStarConditionList, still point at the live objects.
    /// IndexInChapter and the cached m_NpcWaves are left untouched.
    /// </summary>
    public override void Clear(){
        m_wMapID = (ushort)(0);
            m_eMapType = EMapType.EMT_HOME;
            m_strMapName = string.Empty;
            
            m_oCameraParam.Clear();
            m_fCameraMaxDistance = (float)(0);
            m_strCameraCutScene = string.Empty;
            
            m_oBornPosition.Clear();
            m_fBornFaceTo = (float)(0);
            
            m_oArenaBornPosition.Clear();
            m_wChapterID = (ushort)(0);
            m_wPrerequisiteChapterID = (ushort)(0);
            m_wPrerequisiteChapterDifficulty = (ushort)(0);
            m_wPrerequisiteLevel = (ushort)(0);
            m_strMapResource = string.Empty;
            m_strNpcWavePath = string.Empty;
            m_eCampaignMissionType = ECampaignMissionType.ECMT_INVALID;
            m_wDifficulty = (ushort)(0);
            m_wDailyLimit = (ushort)(0);
            m_dwEnterTiLiCost = (uint)(0);
            m_dwFinishTiLiCost = (uint)(0);
            m_wFirstPassDropID = (ushort)(0);
            m_wMainDropID = (ushort)(0);
            m_wMinorDropID = (ushort)(0);
            m_wGuaranteeDropID = (ushort)(0);
            m_wExtraMainDropID = (ushort)(0);
            m_dwHeroExp = (uint)(0);
            m_strDesc = string.Empty;
            
            m_oVecRewardStarCondition.Clear();
            
            m_oVecMaybeDropItemID.Clear();
            m_dwDestroyKeepTime = (uint)(0);
            m_wBossID = (ushort)(0);
            m_wFightStartType = (ushort)(0);
            m_wFightStartTime = (ushort)(0);
            
            m_oVecSaoDangReward.Clear();
            m_strBackgoundMusic = string.Empty;
            m_strBossMusic = string.Empty;
            m_wLoadingBGIndex = (ushort)(0);
            m_dwKeepTime = (uint)(0);
            m_fHeroFaceTo = (float)(0);
            
            m_oHeroPosition1.Clear();
            
            m_oHeroPosition2.Clear();
            
            m_oHeroPosition3.Clear();
            
            m_oHeroPosition4.Clear();
            m_fEnemyFaceTo = (float)(0);
            
            m_oEnemyPosition1.Clear();
            
            m_oEnemyPosition2.Clear();
            
            m_oEnemyPosition3.Clear();
            
            m_oEnemyPosition4.Clear();
            m_strMissionName = string.Empty;
            m_bWinOnTimeout = (bool)(false);
            m_bAllowUserChooseHero = (bool)(false);
            
            m_oSpeicifiedHeroes.Clear();
            m_dwInitSP = (uint)(0);
            m_wLowHpBuffID = (ushort)(0);
            m_wLowHpBuffLevel = (ushort)(0);
            m_dwRecommendPower = (uint)(0);
            m_dwCoolDownTime = (uint)(0);
            m_dwMinFightingGrade = (uint)(0);
            m_dwFirstRewardYuanBao = (uint)(0);
            m_bStarToCancelCutScene = (bool)(false);
            
            m_oInitBuffForHero.Clear();
            
            m_oEnterSceneBuffForHero.Clear();
            
            m_oEnterSceneBuffForNPC.Clear();
            m_dwArenaCenterNpc = (uint)(0);
            
            m_oCenterNpcPosition.Clear();
            m_fCenterNpcFaceTo = (float)(0);
    }

    public override CData CreateData() {
        return new MapCfg();
    }

    /// <summary>
    /// The clone carries only serialized fields. IndexInChapter comes back as 0, and m_NpcWaves
    /// comes back null, so the clone loads its wave table again on first access.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData t = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(t);
        return t;
    }
    /// <summary>
    /// This write order is the wire layout and must match UnMarshal one for one, and also whatever
    /// produces or consumes these bytes. Inserting, removing or reordering a field in only one
    /// place shifts every later field and misreads the rest of the record.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        os_i.Marshal((ushort)m_wMapID);
        os_i.Marshal(m_eMapType);
        os_i.Marshal((string)m_strMapName);
        // Nested CData values are written through their own Marshal, so their layout becomes part
        // of this record's layout.
        os_i.Marshal((CData)m_oCameraParam);
        os_i.Marshal((float)m_fCameraMaxDistance);
        os_i.Marshal((string)m_strCameraCutScene);
        os_i.Marshal((CData)m_oBornPosition);
        os_i.Marshal((float)m_fBornFaceTo);
        os_i.Marshal((CData)m_oArenaBornPosition);
        os_i.Marshal((ushort)m_wChapterID);
        os_i.Marshal((ushort)m_wPrerequisiteChapterID);
        os_i.Marshal((ushort)m_wPrerequisiteChapterDifficulty);
        os_i.Marshal((ushort)m_wPrerequisiteLevel);
        os_i.Marshal((string)m_strMapResource);
        os_i.Marshal((string)m_strNpcWavePath);
        os_i.Marshal(m_eCampaignMissionType);
        os_i.Marshal((ushort)m_wDifficulty);
        os_i.Marshal((ushort)m_wDailyLimit);
        os_i.Marshal((uint)m_dwEnterTiLiCost);
        os_i.Marshal((uint)m_dwFinishTiLiCost);
        os_i.Marshal((ushort)m_wFirstPassDropID);
        os_i.Marshal((ushort)m_wMainDropID);
        os_i.Marshal((ushort)m_wMinorDropID);
        os_i.Marshal((ushort)m_wGuaranteeDropID);
        os_i.Marshal((ushort)m_wExtraMainDropID);
        os_i.Marshal((uint)m_dwHeroExp);
        os_i.Marshal((string)m_strDesc);
        // Lists go through the stream's list overloads. The element type chosen by the cast
        // (string, uint, ItemDBData, ushort) picks the overload, so a changed cast changes the
        // bytes.
        os_i.Marshal((List<string>)m_oVecRewardStarCondition);
        os_i.Marshal((List<uint>)m_oVecMaybeDropItemID);
        os_i.Marshal((uint)m_dwDestroyKeepTime);
        os_i.Marshal((ushort)m_wBossID);
        os_i.Marshal((ushort)m_wFightStartType);
        os_i.Marshal((ushort)m_wFightStartTime);
        os_i.Marshal((List<ItemDBData>)m_oVecSaoDangReward);
        os_i.Marshal((string)m_strBackgoundMusic);
        os_i.Marshal((string)m_strBossMusic);
        os_i.Marshal((ushort)m_wLoadingBGIndex);
        os_i.Marshal((uint)m_dwKeepTime);
        os_i.Marshal((float)m_fHeroFaceTo);
        os_i.Marshal((CData)m_oHeroPosition1);
        os_i.Marshal((CData)m_oHeroPosition2);
        os_i.Marshal((CData)m_oHeroPosition3);
        os_i.Marshal((CData)m_oHeroPosition4);
        os_i.Marshal((float)m_fEnemyFaceTo);
        os_i.Marshal((CData)m_oEnemyPosition1);
        os_i.Marshal((CData)m_oEnemyPosition2);
        os_i.Marshal((CData)m_oEnemyPosition3);
        os_i.Marshal((CData)m_oEnemyPosition4);
        os_i.Marshal((string)m_strMissionName);
        os_i.Marshal((bool)m_bWinOnTimeout);
        os_i.Marshal((bool)m_bAllowUserChooseHero);
        os_i.Marshal((List<uint>)m_oSpeicifiedHeroes);
        os_i.Marshal((uint)m_dwInitSP);
        os_i.Marshal((ushort)m_wLowHpBuffID);
        os_i.Marshal((ushort)m_wLowHpBuffLevel);
        os_i.Marshal((uint)m_dwRecommendPower);
        os_i.Marshal((uint)m_dwCoolDownTime);
        os_i.Marshal((uint)m_dwMinFightingGrade);
        os_i.Marshal((uint)m_dwFirstRewardYuanBao);
        os_i.Marshal((bool)m_bStarToCancelCutScene);
        os_i.Marshal((List<ushort>)m_oInitBuffForHero);
        os_i.Marshal((List<ushort>)m_oEnterSceneBuffForHero);
        os_i.Marshal((List<ushort>)m_oEnterSceneBuffForNPC);
        os_i.Marshal((uint)m_dwArenaCenterNpc);
        os_i.Marshal((CData)m_oCenterNpcPosition);
        os_i.Marshal((float)m_fCenterNpcFaceTo);
        return os;
    }
    /// <summary>
    /// Reads fields in exactly the order Marshal writes them. Scalars and strings are assigned
    /// through ref, while nested objects and lists are filled in place.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        os_i.UnMarshal(ref m_wMapID);
        os_i.UnMarshal(ref m_eMapType);
        os_i.UnMarshal(ref m_strMapName);
        // No ref here: the stream fills the FloatVector3 already allocated by the constructor, so
        // that field must not be null at this point.
        os_i.UnMarshal((CData)m_oCameraParam);
        os_i.UnMarshal(ref m_fCameraMaxDistance);
        os_i.UnMarshal(ref m_strCameraCutScene);
        os_i.UnMarshal((CData)m_oBornPosition);
        os_i.UnMarshal(ref m_fBornFaceTo);
        os_i.UnMarshal((CData)m_oArenaBornPosition);
        os_i.UnMarshal(ref m_wChapterID);
        os_i.UnMarshal(ref m_wPrerequisiteChapterID);
        os_i.UnMarshal(ref m_wPrerequisiteChapterDifficulty);
        os_i.UnMarshal(ref m_wPrerequisiteLevel);
        os_i.UnMarshal(ref m_strMapResource);
        os_i.UnMarshal(ref m_strNpcWavePath);
        os_i.UnMarshal(ref m_eCampaignMissionType);
        os_i.UnMarshal(ref m_wDifficulty);
        os_i.UnMarshal(ref m_wDailyLimit);
        os_i.UnMarshal(ref m_dwEnterTiLiCost);
        os_i.UnMarshal(ref m_dwFinishTiLiCost);
        os_i.UnMarshal(ref m_wFirstPassDropID);
        os_i.UnMarshal(ref m_wMainDropID);
        os_i.UnMarshal(ref m_wMinorDropID);
        os_i.UnMarshal(ref m_wGuaranteeDropID);
        os_i.UnMarshal(ref m_wExtraMainDropID);
        os_i.UnMarshal(ref m_dwHeroExp);
        os_i.UnMarshal(ref m_strDesc);
        // The existing list object is passed to the stream rather than being replaced with a new
        // one. The constructor's allocation is what makes this call valid.
        os_i.UnMarshal(m_oVecRewardStarCondition);
        os_i.UnMarshal(m_oVecMaybeDropItemID);
        os_i.UnMarshal(ref m_dwDestroyKeepTime);
        os_i.UnMarshal(ref m_wBossID);
        os_i.UnMarshal(ref m_wFightStartType);
        os_i.UnMarshal(ref m_wFightStartTime);
        os_i.UnMarshal(m_oVecSaoDangReward);
        os_i.UnMarshal(ref m_strBackgoundMusic);
        os_i.UnMarshal(ref m_strBossMusic);
        os_i.UnMarshal(ref m_wLoadingBGIndex);
        os_i.UnMarshal(ref m_dwKeepTime);
        os_i.UnMarshal(ref m_fHeroFaceTo);
        os_i.UnMarshal((CData)m_oHeroPosition1);
        os_i.UnMarshal((CData)m_oHeroPosition2);
        os_i.UnMarshal((CData)m_oHeroPosition3);
        os_i.UnMarshal((CData)m_oHeroPosition4);
        os_i.UnMarshal(ref m_fEnemyFaceTo);
        os_i.UnMarshal((CData)m_oEnemyPosition1);
        os_i.UnMarshal((CData)m_oEnemyPosition2);
        os_i.UnMarshal((CData)m_oEnemyPosition3);
        os_i.UnMarshal((CData)m_oEnemyPosition4);
        os_i.UnMarshal(ref m_strMissionName);
        os_i.UnMarshal(ref m_bWinOnTimeout);
        os_i.UnMarshal(ref m_bAllowUserChooseHero);
        os_i.UnMarshal(m_oSpeicifiedHeroes);
        os_i.UnMarshal(ref m_dwInitSP);
        os_i.UnMarshal(ref m_wLowHpBuffID);
        os_i.UnMarshal(ref m_wLowHpBuffLevel);
        os_i.UnMarshal(ref m_dwRecommendPower);
        os_i.UnMarshal(ref m_dwCoolDownTime);
        os_i.UnMarshal(ref m_dwMinFightingGrade);
        os_i.UnMarshal(ref m_dwFirstRewardYuanBao);
        os_i.UnMarshal(ref m_bStarToCancelCutScene);
        os_i.UnMarshal(m_oInitBuffForHero);
        os_i.UnMarshal(m_oEnterSceneBuffForHero);
        os_i.UnMarshal(m_oEnterSceneBuffForNPC);
        os_i.UnMarshal(ref m_dwArenaCenterNpc);
        os_i.UnMarshal((CData)m_oCenterNpcPosition);
        os_i.UnMarshal(ref m_fCenterNpcFaceTo);
        return os;
    }
    
    
    // 字段访问属性  
    public ushort ID { get { return m_wMapID; } }  
    public EMapType MapType { get { return m_eMapType; } }  
    public string  MapName { get { return m_strMapName; } }  
    public string MapResource { get { return m_strMapResource; } }  
    /// <summary>
    /// Returns the stored FloatVector3 itself, so a caller that changes it changes this
    /// configuration.
    /// </summary>
    public FloatVector3 BornPosition { get { return m_oBornPosition; } }  
    public ushort ChapterID { get { return m_wChapterID; } }  
    public ECampaignMissionType CampaignMissionType { get { return m_eCampaignMissionType; } }  
    public ushort Difficulty { get { return m_wDifficulty; } }  
    public ushort DailyLimitCount { get { return m_wDailyLimit; } }  
    public uint EnterTiLiCost { get { return m_dwEnterTiLiCost; } }  
    public uint FinishTiLiCost { get { return m_dwFinishTiLiCost; } }  
    public uint HeroExp { get { return m_dwHeroExp; } }  
    public string  Desc { get { return m_strDesc; } }  
    /// <summary>
    /// Both list accessors return the live lists, not copies. Changes made by callers persist and
    /// are also wiped by Clear.
    /// </summary>
    public List<string> RewardStarConditionList { get { return m_oVecRewardStarCondition; } }  
    public List<uint> MaybeDropItemIDList { get { return m_oVecMaybeDropItemID; } }  
#region NPC波
/// <summary>
/// Chooses the enemy list from the wave data. If the table cannot be loaded it returns null; if
/// AiNpcs is present it returns GetAiNpcs(); otherwise it returns EnemyRoleID. Callers must handle
/// a null result.
/// </summary>
public List<GameCore.RoomEnemyRoleInfo> EnemeyRoleIDList { 
    get
     {
        if (NpcWaves == null)
            return null;
        // The AI NPC list takes priority, and EnemyRoleID is only the fallback when AiNpcs is
        // null.
        if (NpcWaves.AiNpcs != null)
            return NpcWaves.GetAiNpcs();
        return NpcWaves.EnemyRoleID;
     } 
    } 
    /// <summary>
    /// Loads and caches the wave table on first access. Later calls return the cached object
    /// without touching the file again.
    /// </summary>
    public GameCore.RoomMapNpcWaves NpcWaves { 
    get
    {
        if (m_NpcWaves == null)
        {
            // The path is the core resource directory, then "Tables/", then the configured
            // relative path. For example, with "Res/" and "w1.txt" the file read is
            // "Res/Tables/w1.txt". With an empty m_strNpcWavePath the path ends at the Tables
            // directory.
            m_NpcWaves = GameCore.RoomMapNpcWaves.Read(Core, Core.ResourceDirPath + "Tables/" + m_strNpcWavePath);
            // On failure the cache stays null, so every later access to this property, or to the
            // properties that go through it, retries the load and logs a critical message again.
            if (m_NpcWaves == null)
            {
                CLogProcessor.Instance().LOG_CRI("MapCfgTable::Init, Load {0} Fail!", Core.ResourceDirPath + "Tables/" + m_strNpcWavePath);
                return null;
            }
        }
        return m_NpcWaves;
    }
    // Lets a caller inject or drop the cached table. Assigning null forces a reload from the file
    // on the next get.
    set { m_NpcWaves = value; }
    }
    /// <summary>
    /// Returns null when the wave table is unavailable; otherwise it delegates to the table's skill
    /// list.
    /// </summary>
    public List<uint> EnemySkillList { 
        get { return NpcWaves == null ? null : NpcWaves.GetEnemySkillList(); } 
    }
#endregion

#region CCore
    /// <summary>
    /// Resolved through the singleton on every access and not stored, so it reflects whatever core
    /// the singleton holds at call time.
    /// </summary>
    public GameCore.CCore Core { get { return GameCore.CSingletonCore.Instance().Core; } }
    
    /// <summary>
    /// Backing cache for NpcWaves. It is public and not serialized, so Clone and UnMarshal never
    /// fill it.
    /// </summary>
    public GameCore.RoomMapNpcWaves m_NpcWaves;
#endregion
    /// <summary>
    /// Exposes m_bStarToCancelCutScene read-only under a shorter name.
    /// </summary>
    public bool StarToCancel{
        get {return m_bStarToCancelCutScene;}
    }
};
/// <summary>
/// Scene entry notice carrying the hero IDs, the enemy account and heroes, a revenge flag, a map
/// from ulong keys to names, and a server-closing flag.
/// </summary>
public class NtfEnterSceneInfo : CData {
    public List<uint> m_oVecHeroID;
    public ulong m_qwEnemyAccountID;
    public bool m_bIsRevenge;
    public List<HeroInfo> m_oEnemyHeros;
    /// <summary>
    /// A SortedDictionary keeps entries ordered by key, and UnMarshal fills this existing instance,
    /// so it must stay non-null.
    /// </summary>
    public SortedDictionary<ulong,string> m_oMapAccountName;
    public bool m_bIsGameServerClose;

    public NtfEnterSceneInfo() {
        m_oVecHeroID=new List<uint>();
            m_qwEnemyAccountID = (ulong)(0);
            m_bIsRevenge = (bool)(false);
            
            m_oEnemyHeros=new List<HeroInfo>();
            
            m_oMapAccountName=new SortedDictionary<ulong,string>();
            m_bIsGameServerClose = (bool)(false);
    }
    /// <summary>
    /// Empties the containers in place and resets the scalars, so the instance can be reused for
    /// another UnMarshal.
    /// </summary>
    public override void Clear(){
            
            m_oVecHeroID.Clear();
            m_qwEnemyAccountID = (ulong)(0);
            m_bIsRevenge = (bool)(false);
            
            m_oEnemyHeros.Clear();
            
            m_oMapAccountName.Clear();
            m_bIsGameServerClose = (bool)(false);
    }

    public override CData CreateData() {
        return new NtfEnterSceneInfo();
    }

    /// <summary>
    /// Same serialize-and-read-back copy as the other records, so the clone's lists and dictionary
    /// are new objects.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData t = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(t);
        return t;
    }
    /// <summary>
    /// Field order here defines the layout and must match UnMarshal below.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        os_i.Marshal((List<uint>)m_oVecHeroID);
        os_i.Marshal((ulong)m_qwEnemyAccountID);
        os_i.Marshal((bool)m_bIsRevenge);
        os_i.Marshal((List<HeroInfo>)m_oEnemyHeros);
        os_i.Marshal((SortedDictionary<ulong,string>)m_oMapAccountName);
        os_i.Marshal((bool)m_bIsGameServerClose);
        return os;
    }
    /// <summary>
    /// Containers are filled in place and scalars through ref, in the same order Marshal writes
    /// them.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        os_i.UnMarshal(m_oVecHeroID);
        os_i.UnMarshal(ref m_qwEnemyAccountID);
        os_i.UnMarshal(ref m_bIsRevenge);
        os_i.UnMarshal(m_oEnemyHeros);
        os_i.UnMarshal(m_oMapAccountName);
        os_i.UnMarshal(ref m_bIsGameServerClose);
        return os;
    }
};
/// <summary>
/// Client request with no payload: the message consists only of its protocol type, and Marshal and
/// UnMarshal leave the stream untouched.
/// </summary>
public class PtcC2GReq_ChangeEnChouType : CProtocol {
    /// <summary>
    /// The same number is passed to the base constructor, so changing one without the other makes
    /// the constant disagree with the instance's type.
    /// </summary>
    public const uint PROTOCOL_TYPE = 396;

    public PtcC2GReq_ChangeEnChouType()
        : base(396) {
    }
    public override void Clear()
    {
    }
    /// <summary>
    /// Returns true for every instance and does not depend on any field.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData() {
        return new PtcC2GReq_ChangeEnChouType();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData t = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(t);
        return t;
    }
    /// <summary>
    /// The cast still runs, so a stream that is not a COctetsStream throws InvalidCastException
    /// even though nothing is written.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        return os;
    }
};
/// <summary>
/// Client request carrying a flag and a role template ID, with protocol type 133 passed to the
/// base.
/// </summary>
public class PtcC2GReq_ChangeHero : CProtocol {
    public const uint PROTOCOL_TYPE = 133;
    public bool m_bIsSystem;
    public uint m_dwRoleTemplateID;

    public PtcC2GReq_ChangeHero()
        : base(133) {
            m_bIsSystem = (bool)(false);
            m_dwRoleTemplateID = (uint)(0);
    }
    public override void Clear(){
            m_bIsSystem = (bool)(false);
            m_dwRoleTemplateID = (uint)(0);
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData() {
        return new PtcC2GReq_ChangeHero();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData t = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(t);
        return t;
    }
    /// <summary>
    /// Writes the bool before the uint; UnMarshal reads them in the same order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        os_i.Marshal((bool)m_bIsSystem);
        os_i.Marshal((uint)m_dwRoleTemplateID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        os_i.UnMarshal(ref m_bIsSystem);
        os_i.UnMarshal(ref m_dwRoleTemplateID);
        return os;
    }
};
/// <summary>
/// Client request to enter a map, carrying the map ID and a nested EnterSceneInfo, with protocol
/// type 139.
/// </summary>
public class PtcC2GReq_EnterScene : CProtocol {
    public const uint PROTOCOL_TYPE = 139;
    public ushort m_wMapID;
    public EnterSceneInfo m_oEnterSceneInfo;

    public PtcC2GReq_EnterScene()
        : base(139) {
            m_wMapID = (ushort)(0);
            
            // Allocated up front because UnMarshal fills this object in place and Clear calls
            // Clear on it.
            m_oEnterSceneInfo= new EnterSceneInfo();
    }
    public override void Clear(){
            m_wMapID = (ushort)(0);
            
            m_oEnterSceneInfo.Clear();
    }

    public override CData CreateData() {
        return new PtcC2GReq_EnterScene();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData t = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(t);
        return t;
    }
    /// <summary>
    /// The map ID is written first, followed by the nested record's own layout.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        os_i.Marshal((ushort)m_wMapID);
        os_i.Marshal((CData)m_oEnterSceneInfo);
        return os;
    }
    /// <summary>
    /// Reads the map ID and then fills the existing nested record, mirroring Marshal.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os_i = (COctetsStream)os;
        os_i.UnMarshal(ref m_wMapID);
        os_i.UnMarshal((CData)m_oEnterSceneInfo);
        return os;
    }
};

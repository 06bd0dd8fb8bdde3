/*
 * Builds game units from role-table templates, gives them IDs and keeps them in two ID-keyed
 * registries: one holding every unit created here and one holding heroes only. Each create path
 * looks up the RoleItem, rejects unknown templates and IDs already in use, and builds the CUnit.
 * It then registers the unit, attaches a set of components that depends on the unit's kind, calls
 * PostInit and subscribes unit_OnEnteredScene. Template skills are learned when the unit enters a
 * scene, not at creation, so their level can depend on an Owner assigned after construction. Clear
 * and RemoveUnit drop units from the registries, and ReviveUnit puts a registered unit back into
 * the current scene.
 */
using System;
using System.Collections.Generic;

using core.unit;
using core.skill;
using core.buff;
using core.message;

namespace GameCore
{
	  public class CUnitFactory
	  {
        /// <summary>
        /// Offset added to a template ID to reach its elite variant; for example, template 1203
        /// becomes 11203.
        /// </summary>
        public const int TenThousand = 10000;

	      /// <summary>
	      /// Core supplying the role table, account, current scene and map-specific processors used
	      /// by every create path and by unit_OnEnteredScene.
	      /// </summary>
	      private CCore m_pCore;

	      /// <summary>
	      /// Next candidate ID for units created without a given ID. It starts at 1 and is reset to
	      /// 1 by Clear.
	      /// </summary>
	      private uint m_dwNextUnitID;

	      /// <summary>
	      /// Every unit created here, keyed by unit ID. All create paths check it for ID
	      /// collisions, and GetUnit reads from it.
	      /// </summary>
	      private SortedDictionary<uint, CUnit> m_oMapID2Unit	= new SortedDictionary<uint, CUnit>();
		  /// <summary>
		  /// Heroes only, keyed the same way as m_oMapID2Unit and filled alongside it by
		  /// CreateHero. RemoveUnit and Clear update both maps.
		  /// </summary>
		  private SortedDictionary<uint, CUnit> m_oMapID2Hero	= new SortedDictionary<uint, CUnit>();

		  public CUnitFactory(CCore pCore)
	      {
	          this.m_pCore = pCore;
	          this.m_dwNextUnitID = 1;
	      }

	      /// <summary>
	      /// 退出重新进入时，清空工厂
	      /// </summary>
	      public void Clear()
	      {
	          // Reset together with the maps below, so IDs start again from 1 after re-entry.
	          m_dwNextUnitID = 1;
	          foreach (var item in m_oMapID2Unit)
	          {
	              // Heroes are also in this map, so this one pass tears down the components of
	              // every unit before both registries are emptied.
	              item.Value.UnInit();
	          }
	          m_oMapID2Unit.Clear();
			  m_oMapID2Hero.Clear();
	      }

	      /// <summary>
	      /// Returns the counter's value and advances it, skipping IDs already registered, such as
	      /// those given by the server. With the counter at 5 and IDs 5 and 6 taken, it returns 7
	      /// and leaves the counter at 8.
	      /// </summary>
	      private uint NextUnitID()
	      {
			   uint id;
			   do
			   {
				   id = m_dwNextUnitID;
				   ++m_dwNextUnitID;
			   } while (m_oMapID2Unit.ContainsKey(id));

			   return id;
	      }
		  /// <summary>
		  /// Creates a unit whose ID comes from the UnitInfo. It picks hero, bullet or ordinary NPC
		  /// from the template's unit and NPC types. Null input, an unknown template, an ID already
		  /// registered or any other unit type gives null.
		  /// </summary>
		  public CUnit CreateUnit(UnitInfo oUnitInfo)
		  {
			  if(oUnitInfo == null)
				  return null;

			  RoleItem item = m_pCore.RoleTableMgr.GetRole(oUnitInfo.m_dwRoleTemplateID);
			  if(item == null)
				  return null;

			  CUnit unit = GetUnit(oUnitInfo.m_dwUnitID);
			  if(unit != null)
				  return null;


			  if(item.RoleTableCfg.m_eUnitType == EUnitType.EUT_HERO)
			  {
				  unit = CreateHero(oUnitInfo.m_qwAccountID, oUnitInfo.m_dwUnitID, oUnitInfo.m_oHeroInfo);
			  }else if(item.RoleTableCfg.m_eUnitType == EUnitType.EUT_NPC)
			  {
				  if(item.RoleTableCfg.m_eNpcType == ENpcType.ENT_BULLET)
				  {
					  // The bullet owner is looked up by ID. If that ID isn't registered, the
					  // owner is null and CreateBullet returns null.
					  unit = CreateBullet(oUnitInfo.m_dwUnitID, oUnitInfo.m_dwRoleTemplateID,
					                      GetUnit(oUnitInfo.m_dwBulletOwnerID), EAttributeFrom.CopyFromCaster);
				  }else
				  {
					  unit = CreateNpc(oUnitInfo.m_dwUnitID, oUnitInfo.m_dwRoleTemplateID);
				  }
			  }

			  // 设置派系
			  if(unit != null && oUnitInfo.m_wFactionID != 0)
			  {
				  unit.FactionID = oUnitInfo.m_wFactionID;
				  unit.OriginalFactionID = unit.FactionID;
			  }
			  return unit;
		  }

	      /// <summary>
		  /// 创建unit
	      /// </summary>
	      /// <param name="dwTemplateID"></param>
	      /// <param name="owner">对应属性创建子弹、火墙等，如果为空，则属性为role表的数据</param>
	      /// <returns></returns>
	      public CUnit CreateUnit(uint dwTemplateID, CUnit owner = null, EAttributeFrom from = EAttributeFrom.Table)
	      {
	          CUnit unit = null;

			  IAttributes baseAttr = (from == EAttributeFrom.Table) ? null : (owner.GetComponent(EUnitComponentType.Attribute) as IAttributes); 

	          RoleItem item = m_pCore.RoleTableMgr.GetRole(dwTemplateID);
	          if(item != null)
	          {
	              // Hero
	              if(item.RoleTableCfg.m_eUnitType == EUnitType.EUT_HERO)
	              {
					  unit = CreateHero(m_pCore.Account.GetAccountID(),
					                    this.NextUnitID(),
					                    m_pCore.Account.GetSingleHero(dwTemplateID), baseAttr);
	              }
	              else if(item.RoleTableCfg.m_eUnitType == EUnitType.EUT_NPC)
	              {
	                  switch (item.RoleTableCfg.m_eNpcType)/// 子弹特殊处理一下
	                  {
	                      case ENpcType.ENT_BULLET:
	                          // from缺省时，是table
	                          unit = CreateBullet(dwTemplateID, owner, from);
	                          break;
	                      default:
	                          unit = this.CreateNpc(this.NextUnitID(), dwTemplateID, baseAttr, from);
	                          break;
	                  }
	              }
	          }

	          // 不添加进入场景，只记录owner
	          if (unit != null)
	          {
	              // Owner is set only after construction. GetInitSkillLevel reads it later, when
	              // the unit enters a scene and learns its skills.
	              unit.Owner = owner;
	          }

	          return unit;
	      }

		  /// <summary>
		  /// Returns null for any ID not registered, including IDs already passed to RemoveUnit or
		  /// dropped by Clear.
		  /// </summary>
		  public CUnit GetUnit(uint dwUnitID)
	      {
	          CUnit oUnit = null;
	          if (!this.m_oMapID2Unit.TryGetValue(dwUnitID, out oUnit))
	          {
	              return null;
	          }
	          return oUnit;
	      }
		  
		  /// <summary>
		  /// Scans the heroes in ascending unit ID order and returns an empty list when the account
		  /// owns none.
		  /// </summary>
		  public List<CUnit> GetHeroList(ulong qwAccountID)
		  {
			  List<CUnit> ans = new List<CUnit>();
			  foreach (var kv in this.m_oMapID2Hero)
			  {
				  CUnit unit = kv.Value;
				  if (unit.AccountID == qwAccountID)
				  {
					  ans.Add(unit);
				  }
			  }
			  return ans;
		  }
		  /// <summary>
		  /// Builds a new list on each call, so callers can change it without touching the
		  /// registry.
		  /// </summary>
		  public List<CUnit> GetAllHeroList()
		  {
			  List<CUnit> ans = new List<CUnit>();
			  foreach (var kv in this.m_oMapID2Hero)
			  {
				  CUnit unit = kv.Value;
				  ans.Add(unit);
			  }
			  return ans;
		  }

		  /// <summary>
		  /// 根据role表创建怪物
		  /// </summary>
		  /// <param name="dwRoleTemplateID"></param>
		  /// <param name="bElite"></param>
		  /// <returns></returns>
		  public CUnit CreateNpc(uint dwRoleTemplateID, bool bElite=false, EAttributeFrom from = EAttributeFrom.Table)
		  {
			  uint id = dwRoleTemplateID; 
			  if (bElite)
			  {
				  id += TenThousand;
			  }
			  return CreateNpc(NextUnitID(), id);
		  }


	      /// <summary>
	      /// NPC builder. It requires an NPC template and a free ID, registers the unit before
	      /// attaching any component, then builds attributes from the table or from baseAttr.
	      /// Heroes get more components than NPCs: NPCs get no skill protocol sender or hit combo
	      /// recorder.
	      /// </summary>
	      public CUnit CreateNpc(uint dwUnitID, uint dwRoleTemplateID, IAttributes baseAttr = null, EAttributeFrom from = EAttributeFrom.Table)
	      {
	          RoleItem item = m_pCore.RoleTableMgr.GetRole(dwRoleTemplateID);
	          if (item == null)
	          {
	              return null;
	          }

	          if (item.nUnitType != EUnitType.EUT_NPC)
	          {
	              return null;
	          }

	          if (m_oMapID2Unit.ContainsKey(dwUnitID))
	          {
	              return null;
	          }

	          CUnit unit = null;

			  unit = new CUnit(m_pCore, EUnitType.EUT_NPC, item.RoleTableCfg.m_eNpcType, dwUnitID, item, null, 0, 0);

			  m_oMapID2Unit[unit.UnitID] = unit;

			  AddAttributes(unit, item, baseAttr, from);

			  AddLearnedSkill(unit, item);
			  AddCoolDownList(unit);
			  AddBuffList(unit);
			  AddStatus(unit);
			  AddShield(unit);
			  AddBoundingBox(unit);
			  AddDamageRecorder(unit);
			  AddStorage(unit);

			  unit.PostInit();
	          // Skills are learned in unit_OnEnteredScene, not here, so an Owner set by CreateUnit
	          // after this returns is already in place when skill levels are chosen.
	          unit.OnEnteredScene += new EnteredSceneHandler(unit_OnEnteredScene);

	          return unit;
	      }

	      /// <summary>
	      /// Hero with a fresh local ID, owned by the local account through the overload below.
	      /// </summary>
	      public CUnit CreateHero(HeroInfo oHeroInfo)
	      {
	          return this.CreateHero(NextUnitID(), oHeroInfo);
	      }

          /// <summary>
          /// Hero for the given account with a fresh local ID.
          /// </summary>
          public CUnit CreateHero(ulong qwAccountID, HeroInfo oHeroInfo)
          {
              return this.CreateHero(qwAccountID, NextUnitID(), oHeroInfo);
          }

	      public CUnit CreateHero(uint dwUnitID, HeroInfo oHeroInfo)
	      {
			  return CreateHero(m_pCore.Account.GetAccountID(), dwUnitID, oHeroInfo);
	      }
		  
	      /// <summary>
          /// 根据HeroInfo和unitID创建英雄
	      /// </summary>
	      /// <param name="qwAccountID">归属玩家ID</param>
	      /// <param name="dwUnitID"></param>
	      /// <param name="oHeroInfo"></param>
	      /// <returns></returns>
		  public CUnit CreateHero(ulong qwAccountID, uint dwUnitID, HeroInfo oHeroInfo, IAttributes baseAttr = null)
	      {
	          if (oHeroInfo == null)
	          {
	              return null;
	          }
	          RoleItem item = m_pCore.RoleTableMgr.GetRole(oHeroInfo.m_dwTemplateID);
	          if (item == null)
	          {
	              return null;
	          }

	          if (item.nUnitType != EUnitType.EUT_HERO)
	          {
	              return null;
	          }

	          if (m_oMapID2Unit.ContainsKey(dwUnitID))
	          {
	              return null;
	          }

			  CUnit unit = new CUnit(m_pCore, EUnitType.EUT_HERO, ENpcType.ENT_INVALID_NPC, dwUnitID, item, oHeroInfo, 0, qwAccountID);
	          m_oMapID2Unit[unit.UnitID] = unit;

			  // 记录所有玩家的英雄及角色
			  m_oMapID2Hero[unit.UnitID] = unit;

			  AddAttributes(unit, item, baseAttr);
	          AddLearnedSkill(unit, item);
			  AddCoolDownList(unit);
			  AddBuffList(unit);
			  AddStatus(unit);
			  AddShield(unit);
			  AddBoundingBox(unit);
			  AddSkillProtocolSender(unit);
		      AddHitComboRecorder(unit);
			  AddDamageRecorder(unit);
			  AddStorage(unit);

              unit.PostInit();
	          unit.OnEnteredScene += new EnteredSceneHandler(unit_OnEnteredScene);
	          
	          return unit;
	      }
      
	      /// <summary>
	      /// Removes the ID from both registries. Unknown IDs are ignored.
	      /// </summary>
	      public void RemoveUnit(uint dwUnitID)
	      {
			  if (m_oMapID2Unit.ContainsKey(dwUnitID))
			  {
				  m_oMapID2Unit.Remove(dwUnitID);
			  }
			  if (m_oMapID2Hero.ContainsKey(dwUnitID))
			  {
				  m_oMapID2Hero.Remove(dwUnitID);
			  }
	      }

		  /// <summary>
		  /// 子弹不能跟踪主角，火墙不能跟踪Unit，所以，火墙创建时不能初始化BeginPos和FaceTo
		  /// 子弹创建时要初始化起始位置和速度方向
		  /// </summary>
		  /// <param name="dwRoleTemplateID"></param>
		  /// <returns></returns>
		  public CUnit CreateBullet(uint dwRoleTemplateID, CUnit owner, EAttributeFrom from = EAttributeFrom.CopyFromCaster)
		  {
			  return CreateBullet(NextUnitID(), dwRoleTemplateID, owner, from);
		  }

		  /// <summary>
		  /// Bullet builder. An owner is required. The bullet copies the owner's attributes with
		  /// CopyFromCaster, shares the owner's damage recorder and takes the owner's faction. It
		  /// gets no cooldown, buff, status or shield components.
		  /// </summary>
		  public CUnit CreateBullet(uint dwUnitID, uint dwRoleTemplateID, CUnit owner, EAttributeFrom from = EAttributeFrom.CopyFromCaster)
		  {
			  if (owner == null)
			  {
				  return null;
			  }
			  RoleItem item = m_pCore.RoleTableMgr.GetRole(dwRoleTemplateID);
			  if (item == null)
			  {
				  return null;
			  }

			  if (item.nUnitType != EUnitType.EUT_NPC && item.RoleTableCfg.m_eNpcType == ENpcType.ENT_BULLET)
			  {
				  return null;
			  }
			  
			  if (m_oMapID2Unit.ContainsKey(dwUnitID))
			  {
				  return null;
			  }
			  
			  CUnit unit = null;

			  // 直接拷贝属性，级别适用
			  unit = new CUnit(m_pCore, item.nUnitType, ENpcType.ENT_BULLET, dwUnitID, item, null, owner.UnitID, 0);

			  m_oMapID2Unit[unit.UnitID] = unit;

			  IAttributes baseAttr = owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			  AddAttributes(unit, item, baseAttr, EAttributeFrom.CopyFromCaster);
			  AddLearnedSkill(unit, item);
			  AddBoundingBox(unit);
			  AddStorage(unit);

			  // 子弹的伤害记录器使用攻击者的
			  unit.SetComponent(EUnitComponentType.DamageRecorder, owner.GetComponent(EUnitComponentType.DamageRecorder));

			  unit.OnEnteredScene += new EnteredSceneHandler(unit_OnEnteredScene);
			  // The faction is copied from the owner at creation. CreateUnit(UnitInfo) may still
			  // override it afterwards with a nonzero faction from the UnitInfo.
			  unit.FactionID = owner.FactionID;
			  unit.OriginalFactionID = unit.FactionID;

			  unit.PostInit();

			  return unit;
		  }

	      /// <summary>
	      /// Creates only an empty skill component. The template's skills are learned in
	      /// unit_OnEnteredScene.
	      /// </summary>
	      private void AddLearnedSkill(CUnit poUnit, RoleItem item)
	      {
	          ILearnedSkill oLearnedSkill = new LearnedSkill();
	          oLearnedSkill.Init(poUnit);
	          poUnit.SetComponent(EUnitComponentType.LearnedSkill, oLearnedSkill);
	      }

		  private void AddCoolDownList(CUnit poUnit)
		  {
            CoolDownList cdList = new CoolDownList();
			poUnit.SetComponent(EUnitComponentType.CoolDownList, cdList);
			cdList.Init(poUnit);
		  }

	      /// <summary>
	      /// Picks the attribute implementation. With no base it uses plain Attributes from the
	      /// table, with CopyFromCaster it uses CopyDerivedAttributes, and with any other source it
	      /// uses DerivedAttributes. In every case the component is initialised before it is set on
	      /// the unit.
	      /// </summary>
	      private IAttributes AddAttributes(CUnit poUnit, RoleItem item, IAttributes baseAttr = null, EAttributeFrom from = EAttributeFrom.Table)
	      {
	          IAttributes attributes = null;
	          if (baseAttr == null)
	          {
	              attributes = new Attributes();
	          }
	          else
	          {
	              // 由拷贝源决定拷贝来源
	              if (from == EAttributeFrom.CopyFromCaster)
	              {
                      attributes = new CopyDerivedAttributes(baseAttr);
	              }
	              else
	              {
                      attributes = new DerivedAttributes(baseAttr);
	              }
	          }

	          attributes.Init(poUnit);

	          poUnit.SetComponent(EUnitComponentType.Attribute, attributes);

	          return attributes;
	      }

          private IUnitComponent AddBuffList(CUnit unit)
          {
              BuffList buffList = new BuffList();
              unit.SetComponent(EUnitComponentType.BuffList, buffList);
              buffList.Init(unit);
              return buffList;
          }

		  private IUnitComponent AddStatus(CUnit unit)
		  {
              UnitStatus status = new UnitStatus();
			  unit.SetComponent(EUnitComponentType.Status, status);
			  status.Init(unit);
			  return status;
		  }

		  private IUnitComponent AddShield(CUnit unit)
		  {
              DamageShield shield = new DamageShield();
			  unit.SetComponent(EUnitComponentType.DamageShield, shield);
			  shield.Init(unit);
			  return shield;
		  }

		  private IUnitComponent AddBoundingBox(CUnit unit)
		  {
              BoundingBox box = new BoundingBox();
			  unit.SetComponent(EUnitComponentType.BoundingBox, box);
			  box.Init(unit);
			  return box;
		  }

		  private IUnitComponent AddSkillProtocolSender(CUnit unit)
		  {
              SkillProtocolSender sender = new SkillProtocolSender();
			  unit.SetComponent(EUnitComponentType.SkillProtocolSender, sender);
              sender.Init(unit);
			  return sender;
		  }

		  private IUnitComponent AddHitComboRecorder(CUnit unit)
		  {
              HitComboRecorder recorder = new HitComboRecorder();
			  unit.SetComponent(EUnitComponentType.HitComboRecorder, recorder);
			  recorder.Init(unit);
			  return recorder;
		  }

		  private IUnitComponent AddDamageRecorder(CUnit unit)
		  {
              DamageRecorder recorder = new DamageRecorder();
			  unit.SetComponent(EUnitComponentType.DamageRecorder, recorder);
			  recorder.Init(unit);
			  return recorder;
		  }

		  private void AddInitBuffs(CUnit unit)
		  {
			  BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
			  if (buffList != null && unit.UnitTemplate != null)
			  {
				  for (int i = 0; i < unit.UnitTemplate.Buff.Count; ++i)
				  {
					  buffList.AddBuff(unit.UnitTemplate.Buff[i], (UInt16)1, unit.UnitID, EBuffSource.Buff, 0);
				  }
			  }
		  }

          /// <summary>
          /// Runs on every scene entry. It teaches each template skill and the regular skill at the
          /// level from GetInitSkillLevel, then applies map-specific changes.
          /// </summary>
          public void unit_OnEnteredScene(CUnit unit, CScene scene)
	      {
	          LearnedSkill learnedSkill = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
	          if (learnedSkill != null && unit.UnitTemplate != null)
	          {
	              for (int i = 0; i < unit.UnitTemplate.Skill.Count; ++i)
	              {
	                  learnedSkill.LearnSkill((UInt16)unit.UnitTemplate.Skill[i], GetInitSkillLevel(unit));
	              }

	              learnedSkill.LearnSkill((UInt16)unit.UnitTemplate.RegularSkill, GetInitSkillLevel(unit));
	          }

			  // In a TaoHua map with an initial SP, a hero from another account gets its skill SP
			  // reset once. Clearing canInitSP stops later entries from repeating it, and heroes
			  // already listed in the current enemy's HP info are left alone.
			  if(unit.UnitType == EUnitType.EUT_HERO
				  && unit.canInitSP
				  && learnedSkill !=null
				  && scene != null
				  && scene.MapCfg.MapType == EMapType.EMT_TAOHUA 
				  && scene.MapCfg.m_dwInitSP > 0
				  && unit.AccountID != m_pCore.Account.GetAccountID())
			  {
				  TaoHuaProcessor thProcessor = m_pCore.GetTaoHua();
				  if(thProcessor != null)
				  {
					  TaoHuaEnemyInfo enemyInfo = thProcessor.GetEnemyByIndex(thProcessor.CurPlayedIndex);
					  if(enemyInfo!=null
						 && !enemyInfo.m_oHpInfo.ContainsKey(unit.UnitTemplate.ID))
					  {
						  unit.canInitSP = false;
						  learnedSkill.ResetSkillSP(scene.MapCfg.m_dwInitSP);
					  }
				  }
			  }

			  // In a hundreds-towers map, every unit entering gets that mode's extra attributes.
			  if(null != scene && EMapType.EMT_HUNDREDS_TOWERS == scene.MapCfg.MapType)
			  {
				  m_pCore.GetHundredsTowers().AddTowersRelatedAttr(unit);
			  }
	      }

	      /// <summary>
	      /// 目前只有子弹获取者的级别需要获取
          /// 假定子弹等级为正常副本的玩家实际等级
	      /// </summary>
	      /// <param name="unit"></param>
	      private UInt16 GetInitSkillLevel(CUnit unit)
	      {
	          UInt16 nSkillLevel = 1;

	          if (unit.UnitType == EUnitType.EUT_NPC)
	          {
                // 怪物(除了追随怪和子弹)：等于怪物本级的级别
				// 追随怪：追随目标的级别
				// 子弹：子弹发出者的级别
	              if (unit.NpcType != ENpcType.ENT_BULLET &&
					  unit.NpcType != ENpcType.ENT_TRAP &&
					  unit.NpcType != ENpcType.ENT_FOLLOW)
	              {
	                  return unit.UnitTemplate.Level;
	              }
				  else if (unit.Owner != null)
				  {
					  if (unit.Owner.UnitType == EUnitType.EUT_NPC)
					  {
						  return unit.Owner.UnitTemplate.Level;
					  }
					  else if (unit.Owner.UnitType == EUnitType.EUT_HERO)
					  {
                          IAttributes baseAttr = unit.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
						  if (baseAttr != null)
						  {
                              return (ushort)baseAttr[EAttribute.ATTR_LEVEL];
						  }
					  }
				  }
	          }
    
	          return nSkillLevel;
	      }

	      /// <summary>
          /// 当id != 0时，优先复活GetTempUnit(id)。如果 GetTempUnit(id)==null, 则
	      /// returnToSpawnPoint/=true时，从出生点进场景复活，否则
	      /// 原位置复活
	      /// </summary>
	      /// <param name="id"></param>
	      /// <param name="returnToSpawnPoint"></param>
	      /// <returns></returns>
	      public CUnit ReviveUnit(uint id, bool fromServer = false, bool returnToSpawnPoint = false)
	      {
	          CUnit unit = this.GetUnit(id);
	          if (unit != null)
	          {
	              if (!fromServer)
	              {
	                  FloatVector3 pos = unit.Position.Coordinate;
	                  float fFaceTo = unit.Position.FaceTo;

                      if (returnToSpawnPoint)
                      {
                          pos = m_pCore.Scene.MapCfg.BornPosition;
                          fFaceTo = m_pCore.Scene.MapCfg.m_fBornFaceTo;
                      }

	                  // 复活成功，放进场景
	                  if (unit.Revive())
	                  {
	                      m_pCore.Scene.AddUnit(unit, pos, fFaceTo, false);
	                  }
	                  else
	                  {
	                      unit = null;
	                  }
	              }
	              else // ntf
	              {
	                  if (!unit.Revive())
	                  {
	                      unit = null;
	                  }
	              }
	          }
	          return unit;
	      }

		  private IUnitComponent AddStorage(CUnit unit)
		  {
			  Storage storage = new Storage();
			  unit.SetComponent(EUnitComponentType.Storage, storage);
			  storage.Init(unit);
			  return storage;
		  }
	  }
}

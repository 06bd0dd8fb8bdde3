  /*
   * Presents one logic unit (CoreUnit) in the Unity scene. Awake creates the movement helper and
   * adds the animation and skill components. Start then reads the unit's animation table row,
   * collects the rim-lit materials, sets layers and the terrain collider, loads overhead sign
   * effects, and builds the HUD and boss bar. Update drives movement, HUD, boss bar and sign
   * positions each frame. HandleEvent turns core move events into clips and RoleMove calls and
   * passes other events on to RoleSkill. Hit reactions, fades and cast bars run as coroutines that
   * share the Model's local offset, the rim materials and the skill-move counter; Clear resets all
   * three.
   */
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;
  using BRAVANIA.Data;
  namespace BRAVANIA
  {
  public class Role :  MonoBehaviour
  {
      /// <summary>
      /// HitFly subtracts this from its duration to get the loop end time; for example, a 3 s fly
      /// gives ActionTime 1.4. A fly of 1.6 s or less only logs a warning and still runs.
      /// </summary>
      public static readonly float FlyEndTime = 1.6f;
      /// <summary>
      /// Length of the alpha fade in FadeOut. Destroy(delay) removes the object delay + FadeOutTime
      /// seconds later, so the fade can finish first.
      /// </summary>
      public static readonly float FadeOutTime = 2f;
      /// <summary>
      /// These flags are static, so they apply to every Role. They are only read in Start, so
      /// changing them affects only roles that start afterwards.
      /// </summary>
      public static bool ShowNPCSign = true;
      public static bool ShowRelationSign = true;
      /// <summary>
      /// Each resource path below is loaded through ResMgr.LoadAsync with OnSignObjLoadCompleted,
      /// so every loaded object, the shadow included, ends up in m_signList.
      /// </summary>
      public static string Res_Shadow = "Fx/FX_yingzi";
      public static string Res_Sign_Boss = "Fx/Common/system/sign/FX_common_sign_boss";
      public static string Res_Sign_JY = "Fx/Common/system/sign/FX_common_sign_jy";
      public static string Res_Sign_ZY_Green = "Fx/Common/system/sign/FX_common_sign_ZY_green";
      public static string Res_Sign_ZY_Red = "Fx/Common/system/sign/FX_common_sign_ZY_red";
      public static string Res_Sign_ZY_Yellow = "Fx/Common/system/sign/FX_common_sign_ZY_yellow";
  #region members
      /// <summary>
      /// Row id looked up in RoleAniTable in Start; it must be set before Start runs.
      /// </summary>
      public int roleAniamtion;
      public int roleID;
      public int UnitID;
      /// <summary>
      /// Logic-side unit that Start, HandleEvent and the attribute code read; it must be assigned
      /// before Start.
      /// </summary>
      public GameCore.CUnit CoreUnit;
      /// <summary>
      /// MoveID of the last EVENT_MOVETO, passed back to the core in SetPosition.
      /// </summary>
      private uint m_dwCurMoveID = 0;
      public RoleMove Move;
      /// <summary>
      /// Only the direct children of Model are scanned for renderers and toggled by Show and Hide.
      /// Its local position is the offset that Shake and MoveModelUpAndDown change and that Clear
      /// resets.
      /// </summary>
      public GameObject Model;
      public GameObject ShadowProjecter;
      public RoleHud HUD;
      public BossHP BossHP;
      public core.unit.IAttributes RoleAttribute;
      public RoleSkill RoleSkillCaster;
      private AnimationPlayer m_aniPlayer;
      /// <summary>
      /// Stays unset when Start returns early: a non-bullet whose Model has no legacy Animation.
      /// Bullets continue even without one.
      /// </summary>
      private BRAVANIA.Data.RoleAniItem m_roleAni;
  #endregion
  #region enemy data
      /// <summary>
      /// Clip name of the first entry of the idle animation effect, filled in Start.
      /// </summary>
      private string m_defaultAni = string.Empty;
      private int m_curBuffAni = 0;
      /// <summary>
      /// Last tolerance segment seen by AttributeChanged. It starts at 0, so the first tolerance
      /// update can never trigger the armor-break effect.
      /// </summary>
      private int m_toleranceSegment = 0;
      /// <summary>
      /// Buff clip state written by BeginBuffPresent; EndBuffPresent resets it to the empty name
      /// and the 0.3 blend.
      /// </summary>
      private string m_buffAniName = string.Empty;
      private float m_buffAniBlend = 0.3f;
  #endregion
  #region 高亮
      /// <summary>
      /// Found in Start; FadeOut switches every collected material to it before lowering alpha.
      /// </summary>
      private Shader m_transparentShader;
      /// <summary>
      /// Baseline rim settings that RestoreMaterialColor reapplies. Default for most units; Present
      /// for the hero, and for a boss when ShowNPCSign is on.
      /// </summary>
      private RimConfig m_rimConfig;
      /// <summary>
      /// Holds renderer.material of each direct Model child. In Unity that property returns a
      /// per-renderer instance, so rim and fade edits affect this role only.
      /// </summary>
      private List<Material> m_materials = new List<Material>();    // used for focus effect
  #endregion
  #region missile data
      /// <summary>
      /// First child renderer found in Start; IsVisible depends on it.
      /// </summary>
      private Renderer m_roleRender;
      private CharacterController m_controller;
      /// <summary>
      /// "Reference" child of Model, looked up only for heroes, bosses, elite and normal NPCs;
      /// GetPosition falls back to the root transform when it is missing.
      /// </summary>
      private Transform m_reference;          // 自定义的矩形包围盒
      /// <summary>
      /// Loop condition of UpdateCastingProgress. The end, cancel and interrupt calls clear it, so
      /// the coroutine stops on its next check.
      /// </summary>
      private bool m_showCasterSlider = false;
      /// <summary>
      /// Copied from the NoCrash flag of each EVENT_START_MOVE.
      /// </summary>
      public bool m_bNoCrashInWalk = false;
      #region unit UI override
      /// <summary>
      /// Effect objects appended in the order their async loads complete; each is moved to
      /// GetPosition every frame.
      /// </summary>
      private List<GameObject> m_signList = new List<GameObject>();             // 头顶的特效
  #endregion
  #endregion
  #region Unity functions
      /// <summary>
      /// Runs before Start and before any HandleEvent call, so Move, m_aniPlayer and
      /// RoleSkillCaster exist for Update and event handling.
      /// </summary>
      void Awake()
      {
          Move = new RoleMove(this);
          m_aniPlayer = gameObject.AddComponent<AnimationPlayer>();
          RoleSkillCaster = gameObject.AddComponent<RoleSkill>();
      }
      /// <summary>
      /// Setup order matters: the table row and materials are read first, then signs and UI are
      /// created, and RestoreMaterialColor applies the baseline rim. UnityHasInit is set before
      /// AddInitBuffs, and Born plays the entry clip last.
      /// </summary>
      void Start()
      {
          // Non-bullets without a legacy Animation on the Model skip all remaining setup,
          // including HUD, materials and Born.
          if (null == Model.animation 
              && CoreUnit.NpcType != ENpcType.ENT_BULLET)
          {
              return;
          }
          m_roleAni = RoleAniTable.Instance.GetRoleAni(roleAniamtion);
          var idle = AnimationEffectTable.Instance.GetAnimationEffect(m_roleAni.Idle);

          // Only the first effect entry of the idle row supplies the default clip; an empty or
          // missing list leaves m_defaultAni empty.
          if (idle != null && idle.Count > 0)
          {
              AnimationEffectItem item = idle[0];
              m_defaultAni = item.Clip;
          }

          // Normal and elite NPC sounds are lowered to 0.7; other units keep the player's default
          // volume.
          if(CoreUnit.NpcType == ENpcType.ENT_NORMAL_NPC
              ||CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC)
          {
              m_aniPlayer.AudioVolume = 0.7f;
          }
          // Present reads IsDead from this to block clips after death.
          RoleAttribute = CoreUnit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;

          // Units that are neither hero nor NPC stay on layer 0 (Default).
          int layer = 0;
          if(CoreUnit.UnitType==EUnitType.EUT_HERO)
          {
              layer = LayerMask.NameToLayer("Player");
          }
          else if (CoreUnit.UnitType == EUnitType.EUT_NPC)
          {
              layer = LayerMask.NameToLayer("Monster");
          }

          gameObject.layer = layer;
          m_materials.Clear();
          // Only direct children are visited, so renderers nested deeper are neither rim-lit,
          // faded nor layered.
          for (int i = 0; i < Model.transform.childCount; i++)
          {
              Transform child = Model.transform.GetChild(i);
              if (null != child.gameObject.renderer && null != child.gameObject.renderer.material)
              {
                  // Light probes are switched on only when resources come from asset bundles.
                  if (ResMgr.UseAbMode)
                  {
                      child.gameObject.renderer.useLightProbes = true;
                  }
                  m_materials.Add(child.gameObject.renderer.material);
                  if (null == m_roleRender)
                  {
                      m_roleRender = child.gameObject.renderer;
                  }
                  child.gameObject.layer = layer;
              }
          }
          // Looked up once here so FadeOut can swap shaders without searching again.
          m_transparentShader = Shader.Find("Transparent/Diffuse");
          m_rimConfig = RimConfig.Default;
          if (CoreUnit.UnitType == EUnitType.EUT_HERO)
          {
              m_rimConfig = RimConfig.Present;
          }

          // terrain collider
          m_controller = gameObject.AddComponent<CharacterController>();
          // The CharacterController radius comes from the core bounding box component.
          core.unit.BoundingBox bound = CoreUnit.GetComponent(core.unit.EUnitComponentType.BoundingBox) as core.unit.BoundingBox;
          m_controller.radius = bound.Radius;
          // These four unit kinds get the Reference lookup and the shadow. The shadow goes through
          // OnSignObjLoadCompleted, so it follows GetPosition and is shown or hidden with the
          // signs.
          if (CoreUnit.UnitType == EUnitType.EUT_HERO
              || CoreUnit.NpcType == ENpcType.ENT_BOSS
              || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC
              || CoreUnit.NpcType == ENpcType.ENT_NORMAL_NPC )
          {
              m_reference = Model.transform.Find("Reference");
              // 指示标志
              {
                  ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Shadow, OnSignObjLoadCompleted);
              }
          }
          // Only bosses and elites get a type sign; normal NPCs get none. A boss also switches to
          // the Present rim.
          if (CoreUnit.NpcType == ENpcType.ENT_BOSS
              || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC
              || CoreUnit.NpcType == ENpcType.ENT_NORMAL_NPC)
          {
              // NPC的划分
              if (ShowNPCSign)
              {
                  if (CoreUnit.NpcType == ENpcType.ENT_BOSS)
                  {
                      ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_Boss, OnSignObjLoadCompleted);
                      m_rimConfig = RimConfig.Present;
                  }
                  else if (CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC)
                  {
                      ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_JY, OnSignObjLoadCompleted);
                  }
              }
          }
          // On an operate map, only the unit that is the account's current hero gets the green
          // sign.
          if (PVEState.Instance.IsOperateMap())
          {
              GameCore.CUnit hero = CoreProxy.GetGameCore().Account.CurHero;
              if ( hero == CoreUnit)
              {
                  ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_ZY_Green, OnSignObjLoadCompleted);
              }
          }
          // Relation signs appear only on PVP maps that are not one of the four arena or zhengba
          // map types.
          if (ShowRelationSign 
              && PVEState.Instance.IsPVPMap()
              && PVEState.Instance.CurrentMapCfg.MapType!=EMapType.EMT_OFFLINE_ARENA
              && PVEState.Instance.CurrentMapCfg.MapType != EMapType.EMT_ONLINE_ARENA
              && PVEState.Instance.CurrentMapCfg.MapType != EMapType.EMT_REAL_ARENA
              && PVEState.Instance.CurrentMapCfg.MapType != EMapType.EMT_REAL_ZHENGBA)
          {
              GameCore.CUnit hero = CoreProxy.GetGameCore().Account.CurHero;
              if (hero != null) // can be null in some cases
              {
                  if (CoreUnit.UnitType == EUnitType.EUT_HERO
                      || CoreUnit.NpcType == ENpcType.ENT_BOSS
                      || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC
                      || CoreUnit.NpcType == ENpcType.ENT_NORMAL_NPC)
                  {
                      // The relation is taken from the current hero's view of this unit; any value
                      // other than the three listed loads no sign.
                      EBattleRelation rel = hero.GetRelation(CoreUnit);
                      switch (rel)
                      {
                          case EBattleRelation.BATTLE_RELATION_AMICABLE:
                              ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_ZY_Green, OnSignObjLoadCompleted);
                              break;
                          case EBattleRelation.BATTLE_RELATION_NEUTRAL:
                              ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_ZY_Yellow, OnSignObjLoadCompleted);
                              break;
                          case EBattleRelation.BATTLE_RELATION_OPPOSITE:
                              ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, Res_Sign_ZY_Red, OnSignObjLoadCompleted);
                              break;
                          default:
                              break;
                      }
                  }
              }
          }
          // Only these unit kinds get a HUD; every later HUD call checks for null.
          if (CoreUnit.UnitType == EUnitType.EUT_HERO 
              || CoreUnit.NpcType == ENpcType.ENT_BOSS
              || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC
              || CoreUnit.NpcType == ENpcType.ENT_NORMAL_NPC)
          {
              HUD = new RoleHud(this);
          }

          // Bosses and elites try to get a boss bar. When Init returns false the field is cleared,
          // so Update and the cast-bar code skip it.
          if (CoreUnit.NpcType == ENpcType.ENT_BOSS
              || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC)
          {
              BossHP = new BossHP();
              if (BossHP.Init(CoreUnit, PVEState.Instance.BattleUI.transform) == false)
              {
                  BossHP = null;
              }
          }

          // Applies the baseline rim, which may be Present, to the freshly collected materials.
          RestoreMaterialColor();
          CoreUnit.UnityHasInit = true;
          CoreUnit.AddInitBuffs();

          Born();
      }
      /// <summary>
      /// Movement runs before the HUD and boss bar update, and signs are placed after, using this
      /// frame's position.
      /// </summary>
      void Update()
      {
          Move.Update();
          if (null != HUD)
          {
              HUD.Update();
          }
          if (null != BossHP)
          {
              BossHP.Update();
          }
          UpdateSignObj();
      }
      void FixedUpdate()
      {
          Move.FixedUpdate();
      }
      /// <summary>
      /// Clear stops every coroutine and Invoke, so disabling mid-hit also resets the skill-move
      /// counter, the rim and the Model offset.
      /// </summary>
      void OnDisable()
      {
          Clear();
      }
      /// <summary>
      /// HUD may already be null when Destroy(delay) ran first; the sign objects are always
      /// destroyed here.
      /// </summary>
      void OnDestroy()
      {
          if (null != HUD)
          {
              HUD.UnInit();
              HUD = null;
          }

          DestroySignObj();
      }
  #endregion
  #region role functions
      /// <summary>
      /// With delay &gt; 0 the fade starts after delay and the object is removed FadeOutTime later;
      /// for example, delay 1 fades from 1 s to 3 s and is destroyed at 3 s. Signs are hidden and
      /// HUD and BossHP released at once, either way.
      /// </summary>
      public void Destroy(float delay = 0)
      {
          if (delay > 0)
          {
              StartCoroutine(FadeOut(delay));
              Destroy(gameObject, delay + FadeOutTime);
          }
          else
          {
              Destroy(gameObject);
          }

          ShowSignObj(false);
          if (null != HUD)
          {
              HUD.UnInit();
              HUD = null;
          }

          if (null != BossHP)
          {
              BossHP.UnInit();
              BossHP = null;
          }
      }

      /// <summary>
      /// StopAllCoroutines kills pending TriggerSkillMove decrements, so IsInSkillMove is reset
      /// here. Cancelled restore Invokes and stopped shake or lift coroutines would otherwise leave
      /// the hurt rim and a Model offset behind.
      /// </summary>
      public void Clear()
      {
          StopAllCoroutines();
          CancelInvoke();
          Move.IsInSkillMove = 0;
          RestoreMaterialColor();
          if (null != Model)
          {
              Model.transform.localPosition = Vector3.zero;
          }
      }

      public void HideShadowProjecter()
      {
          if (ShadowProjecter != null)
          {
              ShadowProjecter.SetActive(false);
          }
      }

      /// <summary>
      /// Born invokes this by name 0.01 s after start; it reactivates the Model children, signs and
      /// HUD.
      /// </summary>
      public void Show()
      {
          for (int i = 0; i < Model.transform.childCount; i++)
          {
              Transform child = Model.transform.GetChild(i);
              child.gameObject.SetActive(true);
          }
          ShowSignObj(true);
          if (null != HUD)
          {
              HUD.Show(true);
          }
      }

      /// <summary>
      /// Exit invokes this by name just before its clip ends.
      /// </summary>
      public void Hide()
      {
          for (int i = 0; i < Model.transform.childCount; i++)
          {
              Transform child = Model.transform.GetChild(i);
              child.gameObject.SetActive(false);
          }
          ShowSignObj(false);
          if (null != HUD)
          {
              HUD.Show(false);
          }
      }

      /// <summary>
      /// Returns false when Start found no child renderer; otherwise Unity reports whether any
      /// camera renders it.
      /// </summary>
      public bool IsVisible()
      {
          if (null != m_roleRender)
          {
              return m_roleRender.isVisible;
          }

          return false;
      }

      /// <summary>
      /// Deactivating triggers OnDisable and thus Clear. The core unit's movement is stopped in
      /// both directions of the toggle.
      /// </summary>
      public void SetRoleActive(bool bActive)
      {
          ShowSignObj(bActive);
          gameObject.SetActive(bActive);
          CoreProxy.StopUnitMove(CoreUnit, true);
      }
  #endregion

  #region animation functions
      public float GetPresentDuration(int id)
      {
          return m_aniPlayer.GetAnimationLength(id);
      }

      /// <summary>
      /// Ids of zero or below are ignored, so rows with a 0 clip are no-ops. Once the unit is dead,
      /// only Dead and DeadFly play unless isPlayByRemoveSelf is set.
      /// </summary>
      public void Present(int id, bool isForceLoop = false, int layer = 1, PlayMode playMode = PlayMode.StopSameLayer, bool isPlayByRemoveSelf=false)
      {
          if (id <= 0)
          {
              return;
          }

          if (isPlayByRemoveSelf == false && RoleAttribute.IsDead && id != m_roleAni.Dead && id != m_roleAni.DeadFly)
          {
              return;
          }

          m_aniPlayer.Play(id, isForceLoop, 1f, layer, playMode);
      }

      /// <summary>
      /// Non-heroes always play an entry clip. Heroes play one only when the map's
      /// m_wFightStartType is 0; the controlled hero uses Enter, others Enter2.
      /// </summary>
      public void Born()
      {
          Invoke("Show", 0.01f);
          if (CoreUnit.UnitType != EUnitType.EUT_HERO
              || PVEState.Instance.CurrentMapCfg.m_wFightStartType == 0)
          {
              if (this == UserControl.Instance.CurrentHero)
              {
                  Present(m_roleAni.Enter, false);
              }
              else
              {
                  Present(m_roleAni.Enter2, false);
              }
          }
      }

      /// <summary>
      /// Plays on layer 2 stopping all layers, and hides the model 0.01 s before the Exit clip
      /// length elapses.
      /// </summary>
      public void Exit()
      {
          Present(m_roleAni.Exit, false, 2, PlayMode.StopAll);
          Invoke("Hide", GetPresentDuration(m_roleAni.Exit) - 0.01f);
      }

      /// <summary>
      /// Idle loops on layer 0, below the layer-1 default used by Run, Roll and hits.
      /// </summary>
      public void Idle()
      {
          Present(m_roleAni.Idle, true, 0, PlayMode.StopAll);
      }

      public void Run()
      {
          {
              Present(m_roleAni.Run, true);
          }
      }

      public void Roll()
      {
          Present(m_roleAni.Roll, false);
      }

      public void SmallJump()
      {
          Present(m_roleAni.SmallJump, false);
      }

      public void Win()
      {
          Present(m_roleAni.Win, false);
      }

      public void DeadFly()
      {
          if (m_roleAni.DeadFly > 0)
          {
              Present(m_roleAni.DeadFly, false, 2, PlayMode.StopAll);
          }
      }

      /// <summary>
      /// The Dead clip is requested before Clear so it is not affected; Clear then stops hit
      /// presents and cast bars. The drop is shown at the current transform position.
      /// </summary>
      public void Dead()
      {
          Present(m_roleAni.Dead, false, 2, PlayMode.StopAll);
          Clear();
          if (null != HUD)
          {
              HUD.Show(false);
          }
          PVEState.Instance.ShowDrop(this, CoreUnit.NpcType,transform.position);
      }

      /// <summary>
      /// Negative ids fall back to Idle; 0 is passed on and ignored by Present. The dead check is
      /// bypassed.
      /// </summary>
      public void PlaySomeAniByID(int aniID)
      {
          if (aniID < 0)
          {
              aniID = m_roleAni.Idle;
          }

          Present(aniID, false, 2, PlayMode.StopAll,true);
      }

      /// <summary>
      /// Plays by clip name with the given blend time, independently of the id-based Present path.
      /// </summary>
      public void BeginBuffPresent(int presentId, string aniName, float blendTime)
      {
          m_curBuffAni = presentId;
          m_buffAniName = aniName;
          m_buffAniBlend = blendTime;
          m_aniPlayer.PlayAnimation(m_buffAniName, m_buffAniBlend);
      }

      public void ResumeBuffPresent()
      {
      }

      /// <summary>
      /// Clears state only when the id matches the active buff, so ending an older buff leaves a
      /// newer one intact. It does not stop the playing clip.
      /// </summary>
      public void EndBuffPresent(int presentId)
      {
          if (m_curBuffAni == presentId)
          {
              m_curBuffAni = 0;
              m_buffAniName = string.Empty;
              m_buffAniBlend = 0.3f;
          }
      }
  #endregion
  #region attribute functions
      /// <summary>
      /// HP becomes a fraction of ATTR_MAX_HP; for example, 250 of 1000 sends 0.25 to the HUD.
      /// Other attributes than HP and tolerance are ignored.
      /// </summary>
      public void AttributeChanged(core.unit.AttributeChangedMessage msg)
      {
          core.unit.IAttributes attributes = msg.Attributes;
          if (msg.AttributeType == EAttribute.ATTR_HP)
          {
              float hp = (msg.NewValue * 1.0f) / attributes[EAttribute.ATTR_MAX_HP];
              if (null != HUD)
              {
                  HUD.SetPercentHP(hp);
              }
          }
          else if (msg.AttributeType == EAttribute.ATTR_TOLERANCE)
          {
              {
                  // Only bosses, elites and heroes track tolerance segments; for other units
                  // m_toleranceSegment stays 0.
                  if (CoreUnit.NpcType == ENpcType.ENT_BOSS
                      || CoreUnit.NpcType == ENpcType.ENT_ELITE_NPC
                      || CoreUnit.UnitType == EUnitType.EUT_HERO)
                  {
                      // Armor break: the effect pops only when the tolerance segment drops to 1
                      // from a higher stored segment. m_toleranceSegment then records the segment
                      // for the next comparison.
                      int curState = attributes.GetCurrentSegment(EAttribute.ATTR_TOLERANCE);
                      // boss 霸体值 爆
                      if (curState == 1
                          && m_toleranceSegment > curState)
                      {
                          {
                              if (null != HUD)
                              {
                                  HUD.PopFx("Fx/Common/Buff/FX_Common_pofang");
                              }
                          }
                      }
                      m_toleranceSegment = curState;
                  }
              }
          }
      }

      #endregion
  #region hurt presentation
      /// <summary>
      /// Plays the Hurt clip on layer 1; it is dropped after death by Present's check.
      /// </summary>
      public void BeHit()
      {
          // hit the role
          Present(m_roleAni.Hurt, false);
      }

      /// <summary>
      /// ActionTime 0 lets ThreeStageHitPresent fit the loop into the duration, and Height 0 means
      /// the model is not lifted.
      /// </summary>
      public void HitDown(float duration, bool isNeedStop)
      {
          if(isNeedStop)
          {
              Move.StopMoveByHit();
          }
          CancelThreeStageHitPresent();

          ThreeStageParam param = new ThreeStageParam();
          param.PresentID = m_roleAni.HitDown;
          param.ActionTime = 0;
          param.Duration = duration;
          param.Height = 0f;
          StartCoroutine("ThreeStageHitPresent", param);
      }

      /// <summary>
      /// ActionTime marks when the loop ends and the end clip starts; for example, duration 2.5
      /// gives 0.9. Height 2 lifts the model while it flies.
      /// </summary>
      public void HitFly(float duration)
      {
          if (duration <= FlyEndTime)
          {
              Logger.LogWarning("Invalid HitFly parameters");
          }

          CancelThreeStageHitPresent();

          ThreeStageParam param = new ThreeStageParam();
          param.PresentID = m_roleAni.HitFly;
          param.ActionTime = duration - FlyEndTime;
          param.Duration = duration;
          param.Height = 2f;
          StartCoroutine("ThreeStageHitPresent", param);
      }

      /// <summary>
      /// Same timing as HitDown, with a 1.5 lift that lasts until the end clip starts.
      /// </summary>
      public void HitFloat(float duration, bool isNeedStop)
      {
          if(isNeedStop)
          {
              Move.StopMoveByHit();
          }
          CancelThreeStageHitPresent();

          ThreeStageParam param = new ThreeStageParam();
          param.PresentID = m_roleAni.HitFloat;
          param.ActionTime = 0;
          param.Duration = duration;
          param.Height = 1.5f;
          StartCoroutine("ThreeStageHitPresent", param);
      }
      /// <summary>
      /// Uses the first effect entry for the effect and audio. Camera shake comes from that entry,
      /// or from the second entry when the first has no shake.
      /// </summary>
      public void ShowHitEffect(int presentID, Vector3 dir)
      {
          if (presentID == 0)
          {
              return;
          }

          List<AnimationEffectItem> aniEffs = AnimationEffectTable.Instance.GetAnimationEffect(presentID);
          AnimationEffectItem be = aniEffs[0];
          if (be.Fx != string.Empty)
          {
              Vector3 pos = null != Model ? Model.transform.position : transform.position;

              // The offset uses world forward and up, not the role's facing, so the effect sits
              // 0.5 toward world +z and 0.5 up.
              pos = pos + Vector3.forward * 0.5f + Vector3.up * 0.5f;

              Quaternion rotation = Quaternion.identity;
              if (dir != Vector3.zero)
              {
                  rotation = Quaternion.LookRotation(dir, Vector3.up);
              }

              // Entries without a positive FxDuration play for 0.5 s.
              float duration = be.FxDuration > 0 ? be.FxDuration : 0.5f;
              FxManager.Instance.Play(be.Fx
                                    , pos + be.FxAttachPointOffset
                                    , rotation
                                    , Vector3.one
                                    , duration
                                    , delegate(UnityEngine.Object obj)
                                      {
                                          // Runs once the effect object exists and mutes it when
                                          // game sound is off.
                                          if (!AudioManager.Instance.Sound)
                                          {
                                              AudioManager.Instance.MuteSound(obj as GameObject);
                                          }
                                      }
                                    );
          }

          if (be.Audio != string.Empty)
          {
              if(AudioManager.Instance.Sound)
              {
                  AudioManager.Instance.Play(be.Audio, be.AudioCount, transform.audio);
              }
          }

          if (be.CameraShakeDuration > 0)
          {
              CameraManager.Instance.Shake(be.CameraShakeDuration, be.CameraShakeRange, be.CameraShakeFrequency);
          }
          else if (aniEffs.Count > 1)
          {
              be = aniEffs[1];
              if (be.CameraShakeDuration > 0)
              {
                  CameraManager.Instance.Shake(be.CameraShakeDuration, be.CameraShakeRange, be.CameraShakeFrequency);
              }
          }
      }

      /// <summary>
      /// Cancelling the pending restore makes repeated hits extend the flash, so the rim returns to
      /// baseline 0.2 s after the last hit.
      /// </summary>
      public void ShowHurtEffect()
      {
          if (IsInvoking("RestoreMaterialColor"))
          {
              CancelInvoke("RestoreMaterialColor");
          }
          ModifyMaterailColor(RimConfig.Hurt);
          Invoke("RestoreMaterialColor", 0.2f);
      }

      public void ShowShakeEffect(Vector3 dir, float range = 0.2f, float duration = 0.2f)
      {
          StartCoroutine(Shake(dir, range, duration));
      }

      // 飘 3D字
      public void ShowText(string text, Color color)
      {
          if (null != HUD)
          {
              HUD.PopupText(text, color);
          }
      }

      public void ShowDamage(float value, string desc)
      {
          if (null != HUD)
          {
              HUD.PopupNumeric(value, desc);
          }
      }

      public void ShowImage(int id)
      {
          if (null != HUD)
          {
              HUD.PopImage(id);
          }
      }
  #endregion
  #region role relative functions
      /// <summary>
      /// Packs world x and z; the Vector2's y is world z, matching SetPosition.
      /// </summary>
      public Vector2 GetHorizontalPosition()
      {
          return new Vector2(transform.position.x, transform.position.z);
      }

      /// <summary>
      /// pos.y is world z. The core is moved with the last MoveID, then the transform is snapped to
      /// ground height at that point.
      /// </summary>
      public void SetPosition(Vector2 pos)
      {
          FloatVector3 logicPos = new FloatVector3();
          logicPos.m_fX = pos.x;
          logicPos.m_fZ = pos.y;
          CoreUnit.SetPosition(logicPos, 0, m_dwCurMoveID);

          transform.position = SceneUtility.Instance.GetGroundPosition(pos.x, pos.y);
      }

      /// <summary>
      /// With a Reference child, its x and z are projected onto the ground; signs follow this point
      /// every frame.
      /// </summary>
      public Vector3 GetPosition()
      {
          if (null == m_reference)
          {
              return transform.position;
          }

          Vector3 pos = m_reference.position;
          return SceneUtility.Instance.GetGroundPosition(pos.x, pos.z);
      }

      /// <summary>
      /// Searches the whole hierarchy, this object included, and returns the first name match.
      /// Inactive children are skipped by GetComponentsInChildren's default.
      /// </summary>
      public Transform FindTransform(string name)
      {
          Transform[] trans = GetComponentsInChildren<Transform>();
          foreach (Transform child in trans)
          {
              if (child.name == name)
              {
                  return child;
              }
          }

          return null;
      }

      /// <summary>
      /// time is in milliseconds; 1500 gives a 1.5 s bar, and 0 starts no bar at all.
      /// </summary>
      public void SkillCastingBegin(uint time)
      {
          float duration = time * 1.0f / 1000.0f;
          if (duration > 0)
          {
              if (this == UserControl.Instance.CurrentHero)
              {
                  SkillButton skillBtn = PVEState.Instance.GetSkillButton();
                  if (skillBtn != null)
                  {
                      skillBtn.SkillCastingBegin();
                  }
              }
              m_showCasterSlider = true;
              StartCoroutine(UpdateCastingProgress(duration));
          }
      }

      /// <summary>
      /// Progress is elapsed/duration, sent once per frame. The loop exits before reaching 1, so
      /// the end calls send the final 1. The controlled hero uses the skill button; others use HUD
      /// and the boss bar.
      /// </summary>
      public IEnumerator UpdateCastingProgress(float duration)
      {
          float cur = 0f;
          while (cur < duration && m_showCasterSlider)
          {
              float progress = Mathf.Min(1f, cur / duration);
              if (this == UserControl.Instance.CurrentHero)
              {
                  SkillButton skillBtn = PVEState.Instance.GetSkillButton();
                  if (skillBtn != null)
                  {
                      skillBtn.UpdateCastingProgress(progress);
                  }
              }
              else
              {
                  if (null != HUD)
                  {
                      HUD.SetPercentCaster(progress);
                  }

                  if (null != this.BossHP)
                  {
                      this.BossHP.SetPercentCaster(progress);
                  }
              }
              cur += Time.deltaTime;
              yield return null;
          }
      }

      /// <summary>
      /// For the controlled hero with a skill button, the button alone is updated. Otherwise HUD
      /// and boss bar are filled to 1.
      /// </summary>
      public void SkillCastingEnd()
      {
          m_showCasterSlider = false;
          if (this == UserControl.Instance.CurrentHero)
          {
              SkillButton skillBtn = PVEState.Instance.GetSkillButton();
              if (skillBtn != null)
              {
                  skillBtn.SkillCastingEnd();
                  return;
              }
          }
          if (null != HUD)
          {
              HUD.SetPercentCaster(1f);
          }
          if (null != this.BossHP)
          {
              this.BossHP.SetPercentCaster(1f);
          }
      }

      /// <summary>
      /// Same routing as SkillCastingEnd, calling the button's cancel handler instead.
      /// </summary>
      public void SkillCastingCancelled()
      {
          m_showCasterSlider = false;
          if (this == UserControl.Instance.CurrentHero)
          {
              SkillButton skillBtn = PVEState.Instance.GetSkillButton();
              if (skillBtn != null)
              {
                  skillBtn.SkillCastingCancelled();
                  return;
              }
          }
          if (null != HUD)
          {
              HUD.SetPercentCaster(1f);
          }
          if (null != this.BossHP)
          {
              this.BossHP.SetPercentCaster(1f);
          }
      }

      /// <summary>
      /// Same routing as SkillCastingEnd, calling the button's interrupt handler instead.
      /// </summary>
      public void SkillCastingInterrupted()
      {
          m_showCasterSlider = false;
          if (this == UserControl.Instance.CurrentHero)
          {
              SkillButton skillBtn = PVEState.Instance.GetSkillButton();
              if (skillBtn != null)
              {
                  skillBtn.SkillCastingInterrupted();
                  return;
              }
          }
          if (null != HUD)
          {
              HUD.SetPercentCaster(1f);
          }
          if (null != this.BossHP)
          {
              this.BossHP.SetPercentCaster(1f);
          }
      }

      /// <summary>
      /// Returns 0 when no core unit is attached; otherwise reads the attribute component fresh on
      /// each call.
      /// </summary>
      public int GetAttribute(EAttribute e)
      {
          if (CoreUnit == null)
          {
              return 0;
          }

          core.unit.IAttributes attributes = CoreUnit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
          return attributes[e];
      }
      #endregion
      #region event handle
      /// <summary>
      /// Nothing is handled until Awake has added RoleSkillCaster.
      /// </summary>
      public void HandleEvent(GameCore.CEvent poEvent)
      {
          if (RoleSkillCaster == null)
          {
              return;
          }

          switch (poEvent.EventType)
          {
              case GameCore.EEventType.EVENT_MOVETO:
                  {
                      GameCore.CMoveToEvent e = poEvent as GameCore.CMoveToEvent;
                      // Idle plays only when the AI is neither in a special status nor casting,
                      // the entry clip is over and the unit is alive. Movement is stopped
                      // regardless.
                      if (e.MoveState == EMoveState.MOVE_STATE_STAND)
                      {
                          if (CoreUnit.UnitAiMgr != null
                              && CoreUnit.UnitAiMgr.IsInSpecialStatus() == false
                              && CoreUnit.UnitAiMgr.IsCasting() == false
                              && m_aniPlayer.IsPlayAni(m_roleAni.Enter) == false
                              && CoreUnit.UnitState != EUnitState.EUS_DEAD)
                          {
                              Idle();
                          }
                          Move.HandleStop();
                          // Within 100 ms of m_nLockMoveTick the core move state is left as is.
                          if (Environment.TickCount - CoreUnit.m_nLockMoveTick > 100)
                          {
                              CoreUnit.SetMoveState(EMoveState.MOVE_STATE_STAND);
                          }
                          Move.AutoMove = false;
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_RUN)
                      {
                          // While casting, the run clip is skipped but the unit still moves.
                          if (CoreUnit.UnitAiMgr.IsCasting() == false)
                          {
                              Run();
                          }

                          Move.HandleMove(new Vector2(e.DstPos.m_fX, e.DstPos.m_fZ), e.Speed);
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_SMALLJUMP)
                      {
                          SmallJump();
                          Move.HandleMove(new Vector2(e.DstPos.m_fX, e.DstPos.m_fZ), e.Speed);
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_CHARGE)
                      {
                          Roll();
                          Move.MoveByDoubleClick = true;
                          Move.HandleMove(new Vector2(e.DstPos.m_fX, e.DstPos.m_fZ), e.Speed);
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_HITBACK)
                      {
                          // The hit-rush window ends ActionTime*1000 + 50 ms from now; for
                          // example, ActionTime 0.4 gives 450 ms. The core gets the same end tick.
                          Move.m_nHitRushStartTime = Environment.TickCount;
                          Move.m_nHitRushEndTime = Environment.TickCount + (int)(e.ActionTime * 1000 + 50);
                          CoreProxy.SetJumpEndTick(CoreUnit, Move.m_nHitRushEndTime);
                          Move.m_nHitRushAddTime = (int)(e.ActionTime * 1000 + 50);
                          Move.HandleMove(new Vector2(e.DstPos.m_fX, e.DstPos.m_fZ), e.Speed);
                          Move.AutoMove = true;
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_HITRUSH)
                      {
                          // Also counts a skill move for RunTime seconds, delaying UnlockUnitMove.
                          StartCoroutine(TriggerSkillMove(e.RunTime));
                          Move.m_nHitRushStartTime = Environment.TickCount;
                          Move.m_nHitRushEndTime = Environment.TickCount + (int)(e.ActionTime * 1000 + 50);
                          CoreProxy.SetJumpEndTick(CoreUnit, Move.m_nHitRushEndTime);
                          Move.m_nHitRushAddTime = (int)(e.ActionTime * 1000 + 50);

                          Move.HandleMove(new Vector2(e.DstPos.m_fX, e.DstPos.m_fZ), e.Speed);
                          Move.AutoMove = true;
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_HITFLY)
                      {
                          StartCoroutine(TriggerSkillMove(e.RunTime));
                          Move.m_nHitRushStartTime = Environment.TickCount;
                          Move.m_nHitRushEndTime = Environment.TickCount + (int)(e.ActionTime * 1000 + 50);
                          CoreProxy.SetJumpEndTick(CoreUnit, Move.m_nHitRushEndTime);
                          Move.m_nHitRushAddTime = (int)(e.ActionTime * 1000 + 50);

                          // Starts the fly clip sequence with RunTime as its duration.
                          HitFly(e.RunTime);

                          Move.HandleMove(new Vector2(e.DstPos.m_fX, e.DstPos.m_fZ), e.Speed);
                          Move.AutoMove = true;
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_HITFLOAT)
                      {
                          StartCoroutine(TriggerSkillMove(e.RunTime));

                          // Movement is stopped only once any earlier hit-rush window has ended,
                          // so a float during a rush keeps its displacement.
                          HitFloat(e.RunTime, Environment.TickCount > Move.m_nHitRushEndTime);

                          {
                              Move.AutoMove = true;
                              if (Environment.TickCount > Move.m_nHitRushEndTime)
                              {
                                  Move.PrepareStop();
                              }
                          }
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_HITDOWN)
                      {
                          StartCoroutine(TriggerSkillMove(e.RunTime));

                          // Same window check as HITFLOAT, with the down clip sequence.
                          HitDown(e.RunTime, Environment.TickCount > Move.m_nHitRushEndTime);

                          {
                              Move.AutoMove = true;
                              if (Environment.TickCount > Move.m_nHitRushEndTime)
                              {
                                  Move.PrepareStop();
                              }
                          }
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_IDLE)
                      {
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_ROTATE)
                      {
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_SKILLCHARGE)
                      {
                          Move.AutoMove = true;
                          Move.HandleMove(new Vector2(e.DstPos.m_fX, e.DstPos.m_fZ), e.Speed);
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_DOUBLECLICK)
                      {
                          Vector2 step = new Vector2(e.DstPos.m_fX, e.DstPos.m_fZ);
                          // Here DstPos is an offset added to the current horizontal position.
                          Move.StartMoveByDoubleClick(step + GetHorizontalPosition(), true);
                      }

                      // rotation
                      if (CoreUnit.UnitType == EUnitType.EUT_NPC && CoreUnit.NpcType == ENpcType.ENT_BULLET
                          || (m_aniPlayer.IsPlayAni(m_roleAni.Enter) == false || e.ForceR))
                      {
                          // && binds tighter than ||, so bullet NPCs always reach the angle check;
                          // others do when the entry clip is not playing or ForceR is set.
                          // Joystick direction wins unless the state is ROTATE.
                          if (e.ChangeAngle && CoreUnit != null && CoreUnit.RoleItem.NeverRotate == false)
                          {
                              if (Move.IsMoveByDir && e.MoveState != EMoveState.MOVE_STATE_ROTATE)
                              {
                                  transform.rotation = Quaternion.Euler(0, Move.JoystickAngle, 0);
                                  CoreUnit.Position.FaceTo = Move.JoystickAngle;
                              }
                              else
                              {
                                  transform.rotation = Quaternion.Euler(0, e.FaceTo, 0);
                                  CoreUnit.Position.FaceTo = e.FaceTo;
                              }
                          }
                      }

                      // These three states copy NoCrash whether true or false. Other states only
                      // raise it, so a false value there keeps the earlier setting.
                      if (e.MoveState == EMoveState.MOVE_STATE_HITBACK
                          || e.MoveState == EMoveState.MOVE_STATE_RUN
                          || e.MoveState == EMoveState.MOVE_STATE_HITRUSH)
                      {
                          Move.m_bNoCrash = e.NoCrash;
                      }

                      if (e.NoCrash)
                      {
                          Move.m_bNoCrash = e.NoCrash;
                      }

                      // Saved for SetPosition's core call.
                      m_dwCurMoveID = e.MoveID;
                  }
                  break;
              case GameCore.EEventType.EVENT_START_MOVE:
                  {
                      GameCore.CStartMoveEvent e = poEvent as GameCore.CStartMoveEvent;
                      if (e.MoveState == EMoveState.MOVE_STATE_SKILLCHARGE)
                      {
                          Move.StartMoveByPoint(new Vector2(e.DstPos.m_fX, e.DstPos.m_fZ), false, true);
                      }
                      else if (e.MoveState == EMoveState.MOVE_STATE_SMALLJUMP)
                      {
                          Move.StartMoveByDoubleClick(new Vector2(e.DstPos.m_fX, e.DstPos.m_fZ), false, true);
                      }
                      else if(e.MoveState == EMoveState.MOVE_STATE_DIR)
                      {
                          Move.TryMoveByDir(e.Angle, false);
                      }
                      else
                      {
                          // For ordinary states the role is first snapped to StartPos when one is
                          // given.
                          if (e.StartPos != null)
                          {
                              SetPosition(new Vector2(e.StartPos.m_fX, e.StartPos.m_fZ));
                          }
                          Move.StartMoveByPoint(new Vector2(e.DstPos.m_fX, e.DstPos.m_fZ), false, false);
                      }
                      m_bNoCrashInWalk = e.NoCrash;
                  }
                  break;
              // These event types are consumed here and never reach RoleSkillCaster; every other
              // type is forwarded to it.
              case GameCore.EEventType.EVENT_UNIT_DIED:
                  break;
              case GameCore.EEventType.EVENT_ATTRIBUTE_CHANGED:
                  break;
              case GameCore.EEventType.EVENT_FINISH_ROOM_SCENE_GROUP:
                  break;
              case GameCore.EEventType.EVENT_FINISH_ROOM_SCENE_REGION:
                  break;
              default:
                  {
                      RoleSkillCaster.HandleEvent(poEvent);
                  }
                  break;
          }
      }
#endregion
  #region private function
      /// <summary>
      /// Shared callback for the shadow and all sign loads.
      /// </summary>
      void OnSignObjLoadCompleted(UnityEngine.Object obj)
      {
          m_signList.Add(obj as GameObject);
      }

      void UpdateSignObj()
      {
          foreach (var child in m_signList)
          {
              child.transform.position = GetPosition();
          }
      }

      void ShowSignObj(bool show)
      {
          foreach (var child in m_signList)
          {
              child.SetActive(show);
          }
      }

      void DestroySignObj()
      {
          foreach (var child in m_signList)
          {
              Destroy(child);
          }
          m_signList.Clear();
      }

      void RestoreMaterialColor()
      {
          ModifyMaterailColor(m_rimConfig);
      }

      /// <summary>
      /// Each rim property is written only when the material's shader declares it.
      /// </summary>
      void ModifyMaterailColor(RimConfig config)
      {
          foreach (Material m in m_materials)
          {
              if (m.HasProperty("_RimColor"))
              {
                  m.SetVector("_RimColor", config.RimColor);
              }
              if (m.HasProperty("_RimScale"))
              {
                  m.SetFloat("_RimScale", config.RimScale);
              }
              if (m.HasProperty("_RimPower"))
              {
                  m.SetFloat("_RimPower", config.RimPower);
              }
          }
      }
      /// <summary>
      /// Counts overlapping skill moves and unlocks the core unit only when the last one ends. For
      /// example, runs of 0.5 and 1.0 s unlock at 1.0 s. A non-positive runTime unlocks at once
      /// only if none are active.
      /// </summary>
      IEnumerator TriggerSkillMove(float runTime)
      {
          if (runTime <= 0)
          {
              if (Move.IsInSkillMove == 0)
              {
                  CoreProxy.UnlockUnitMove((uint)UnitID);
              }
              yield break;
          }

          Move.IsInSkillMove++;
          yield return new WaitForSeconds(runTime);
          Move.IsInSkillMove--;
          if (Move.IsInSkillMove == 0)
          {
              CoreProxy.UnlockUnitMove((uint)UnitID);
          }
      }

      /// <summary>
      /// dir is rotated by the negative of the role's yaw and scaled to range, giving a fixed
      /// offset held for duration. A zero dir gives no offset. The y offset is kept, and x and z
      /// are zeroed at the end.
      /// </summary>
      IEnumerator Shake(Vector3 dir, float range, float duration)
      {
          float y;
          while (duration > 0)
          {
              duration -= Time.deltaTime;
              Quaternion q = Quaternion.Euler(0, -transform.rotation.eulerAngles.y, 0);
              Vector3 offset = (q * dir).normalized * range;
              y = Model.transform.localPosition.y;
              Model.transform.localPosition = new Vector3(offset.x, y, offset.z);
              yield return null;
          }

          y = Model.transform.localPosition.y;
          Model.transform.localPosition = new Vector3(0, y, 0);
      }

      /// <summary>
      /// StopCoroutine by name only stops coroutines started by name, which is how both are started
      /// here.
      /// </summary>
      void CancelThreeStageHitPresent()
      {
          StopCoroutine("ThreeStageHitPresent");
          StopCoroutine("MoveModelUpAndDown");
      }

      /// <summary>
      /// Plays clip ids presentID (start), +1 (loop) and +2 (end), using the start and end clip
      /// lengths for timing. An optional model lift runs alongside.
      /// </summary>
      IEnumerator ThreeStageHitPresent(ThreeStageParam param)
      {
          // action time enter loop
          int presentID = param.PresentID;
          float actionTime = param.ActionTime;
          float duration = param.Duration;
          float height = param.Height;

          float start = GetPresentDuration(presentID);
          float end = GetPresentDuration(presentID+2);
          // For example, HitDown with duration 3, start 0.5 and end 0.7 gives loop 1.8. HitFly
          // with ActionTime 1.4 and start 0.5 gives loop 0.9.
          float loop = Mathf.Max(0, actionTime == 0 ? duration - end - start : actionTime - start);
          // The lift lasts until the end clip starts: ActionTime when set, else duration minus the
          // end clip length.
          float moveupDuration = height>0? (actionTime == 0 ? duration - end : actionTime) : 0;
          if (moveupDuration > 0)
          {
              MoveModelParam p = new MoveModelParam();
              p.Duration = moveupDuration;
              p.Height = height;
              // A model already high from an earlier hit gets a higher cap; for example, at y 1.6
              // and height 2 the cap is 2.75.
              if (Model.transform.localPosition.y > 1.75f)
              {
                  p.MaxHeight = height + 1f;
              }
              else if (Model.transform.localPosition.y > 1.5f)
              {
                  p.MaxHeight = height + 0.75f;
              }
              else if (Model.transform.localPosition.y > 1.25f)
              {
                  p.MaxHeight = height + 0.5f;
              }
              else if (Model.transform.localPosition.y > 1f)
              {
                  p.MaxHeight = height + 0.25f;
              }
              else
              {
                  p.MaxHeight = height;
              }
              StartCoroutine("MoveModelUpAndDown", p);
          }

          Present(presentID, false, 1, PlayMode.StopAll);
          if (loop > 0)
          {
              yield return new WaitForSeconds(start);
              Present(presentID + 1, true);
              yield return new WaitForSeconds(loop);
          }
          else if(moveupDuration>0)
          {
              yield return new WaitForSeconds(moveupDuration);
          }
          else
          {
              yield return new WaitForSeconds(start);
          }
          Present(presentID + 2);
      }

      /// <summary>
      /// Lifts the Model in three phases: a decelerating rise to height1, a hover up to height2 and
      /// back over the rest of the up time, then an accelerating fall over downTime. It ends at
      /// exactly zero.
      /// </summary>
      IEnumerator MoveModelUpAndDown(MoveModelParam param)
      {
          float duration = param.Duration;
          float height = param.Height;
          float maxHeight = param.MaxHeight;

          float lastHeight = 0.3f;

          float fallingTime = 0.3f;

          // acc = 2*maxHeight/0.3², so the initial speed reaches maxHeight at its apex. For
          // maxHeight 2: acc ≈ 44.4 and speed ≈ 13.3.
          float acc = (maxHeight * 2.0f) / (fallingTime * fallingTime);
          float speed = acc * fallingTime;
          // For example, duration 1.4 gives downTime 0.3 and upTime 1.1. At 0.3 or less, the
          // duration is split in half.
          float downTime = duration > fallingTime ? fallingTime : duration / 2.0f;
          float upTime = duration - downTime;
          // height1 stays at least 0.3 below maxHeight, so the rise loop reaches it before speed
          // turns negative. From the ground with height 2 and cap 2: height1 1.7, height2 2.0.
          float height1 = Mathf.Min(maxHeight-lastHeight, height+Model.transform.localPosition.y-lastHeight);
          float height2 = Mathf.Min(maxHeight, height1 + lastHeight);

          float elapse = 0;
          float curHeight = Model.transform.localPosition.y;
          while (curHeight < height1)
          {
              curHeight += speed * Time.deltaTime;
              curHeight = Mathf.Min(height1, curHeight);
              Model.transform.localPosition = new Vector3(0, curHeight, 0);

              //位移方向
              speed -= acc * Time.deltaTime;               // 加速度不变，重力看起来在变大
              elapse += Time.deltaTime;
              yield return null;
          }

          // The remaining up time is halved: rise toward height2 at a constant rate, then sink
          // back at the same rate. For example, upTime 1.1 with 0.2 elapsed gives t2 0.45.
          float t2 = (upTime - elapse) / 2.0f;
          if (t2 > 0)
          {
              float av = Mathf.Max(height2 - curHeight, 0) / t2;
              elapse = 0;
              while (elapse < t2)
              {
                  curHeight += av * Time.deltaTime;
                  curHeight = Mathf.Min(height2, curHeight);
                  Model.transform.localPosition = new Vector3(0, curHeight, 0);
                  elapse += Time.deltaTime;
                  yield return null;
              }

              elapse = 0;
              while (elapse < t2)
              {
                  curHeight -= av * Time.deltaTime;
                  Model.transform.localPosition = new Vector3(0, curHeight, 0);
                  elapse += Time.deltaTime;
                  yield return null;
              }
          }


          speed = 0;
          // Acceleration is chosen so the current height is covered in downTime; the clamp keeps y
          // from going below 0.
          acc = (curHeight * 2.0f) / (downTime*downTime);
          float curElapse = 0;
          while (curElapse < downTime)
          {
              curElapse += Time.deltaTime;
              speed = acc * curElapse;
              curHeight = Model.transform.localPosition.y - (speed * Time.deltaTime);
              curHeight = Mathf.Max(0, curHeight);
              Model.transform.localPosition = new Vector3(0, curHeight, 0);

              //位移方向
              yield return null;
          }
          Model.transform.localPosition = Vector3.zero;
      }

      /// <summary>
      /// After delay, every material uses the transparent shader and _Color alpha falls linearly.
      /// For example, 1 s into a 2 s fade gives alpha 0.5. RGB is set to white.
      /// </summary>
      IEnumerator FadeOut(float delay)
      {
          if (delay <= 0 || FadeOutTime <= 0)
          {
              yield break;
          }
          yield return new WaitForSeconds(delay);

          foreach (Material mat in m_materials)
          {
              mat.shader = m_transparentShader;
          }

          float cur = FadeOutTime;
          Vector4 color = new Vector4(1f, 1f, 1f, 1f);
          while (cur > 0)
          {
              cur -= Time.deltaTime;
              color.w = cur / FadeOutTime;

              foreach (Material mat in m_materials)
              {
                  if (mat.HasProperty("_Color"))
                  {
                      mat.SetVector("_Color", color);
                  }
              }

              yield return null;
          }
      }
  #endregion
  }
  }

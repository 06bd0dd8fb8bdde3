/*
 * Holds a unit's integer attributes in an array indexed by EAttribute. Alongside it sit
 * per-attribute fence lists that split a value into segments, and timed recovery objects. Init
 * zeroes the values and relays the rule object's dying event. PostInit must follow: it fills
 * values from the robot attribute map or from role data and growth formulas, runs rule.PostInit
 * and caches the tolerance segmentation that the ATTR_MAX_TOLERANCE read depends on. Indexer
 * writes raise a cancellable changing event and then a changed event, while InitValue clamps to
 * configured limits and raises neither.
 */
using System;
using System.Collections.Generic;
using core.unit;
using UnityEngine;
using OBBENOR;

namespace GameCore
{
    public class Attributes : IAttributes
    {
        private UnitStatus unitStatus;
        private int[] attributes = new int[(int)EAttribute.ATTR_END];
        private Dictionary<EAttribute, SegmentalAttribute> segmentalAttributes = new Dictionary<EAttribute, SegmentalAttribute>();
        private Dictionary<EAttribute, RecoverableAttribute> recoverableAttributes = new Dictionary<EAttribute, RecoverableAttribute>();

        private SegmentalAttribute toleranceSA;

        private AttributeRule rule = new AttributeRule();

        public event AttributeChangingHandler OnAttributeChanging;
        public event AttributeChangedHandler OnAttributeChanged;
        public event DyingHandler OnDying;

        public CUnit Owner { get; private set; }
        public EUnitComponentType Type { get { return EUnitComponentType.Attribute; } }

        public int this[EAttribute index]
        {
            get
            {
                // ATTR_MAX_TOLERANCE has no stored value; it reads as the last tolerance fence, so
                // it needs toleranceSA from PostInit and a non-empty fence list. With fences {0,
                // 40, 100} it reads 100.
                if (index == EAttribute.ATTR_MAX_TOLERANCE)
                {
                    return toleranceSA.Fences[toleranceSA.Fences.Count - 1];
                }
                else if ((int)index < attributes.Length)
                {
                    return attributes[(int)index];
                }
                // An index at or past ATTR_END is logged and reads as 0.
                CLogProcessor.Instance().LOG_CRI("Unknown attribute {0}", index);
                return 0;
            }
            // Writes are not clamped to the configured limits, and an index past the array is
            // silently ignored.
            set
            {                
                if ((int)index < attributes.Length)
                {
                    int newValue = value;
                    // An unchanged value raises no events.
                    if (attributes[(int)index] == newValue)
                    {
                        return;
                    }

                    // Handlers may cancel the write or substitute NewValue, and the substitute is
                    // stored as-is. For example, a change from 50 to 80 rewritten to 60 stores 60
                    // and reports 50 to 60 in the changed event.
                    if (OnAttributeChanging != null)
                    {
                        AttributeChangingArg arg = new AttributeChangingArg(index, attributes[(int)index], newValue);
                        OnAttributeChanging(this, arg);
                        if (arg.Cancel)
                        {
                            return;
                        }
                        newValue = arg.NewValue;
                    }
                    int oldValue = attributes[(int)index];
                    attributes[(int)index] = newValue;

                    if (OnAttributeChanged != null)
                    {
                        AttributeChangedArg arg = new AttributeChangedArg(index, oldValue, newValue);
                        OnAttributeChanged(this, arg);
                    }

                    if (index == EAttribute.ATTR_TOLERANCE)
                    {
                        CLogProcessor.Instance().LOG_DBG("Unit {0} tolerance {1} --> {2}", Owner.UnitID, oldValue, newValue);
                    }

                    if (index == EAttribute.ATTR_RUN_SPEED)
                    {
                        CLogProcessor.Instance().LOG_DBG("Unit {0} runspeed {1} --> {2}", Owner.UnitID, oldValue, newValue);
                    }
                }
            }
        }

        /// <summary>
        /// Clamps to AttributeProperty.Limits for the type (Min 0 and Max 100 turn 150 into 100),
        /// stores the result directly with no events and returns the stored value.
        /// </summary>
        public int InitValue(EAttribute type, int value)
        {
            int tmp = value;
            if (tmp > AttributeProperty.Limits[type].Max)
            {
                tmp = AttributeProperty.Limits[type].Max;
            }
            else if (tmp < AttributeProperty.Limits[type].Min)
            {
                tmp = AttributeProperty.Limits[type].Min;
            }
            attributes[(int)type] = tmp;
            return tmp;
        }

        /// <summary>
        /// Used as the starting value of the skill forward coefficient and skill acceleration
        /// attributes.
        /// </summary>
        public const int PercentBase = 10000;
        /// <summary>
        /// Returns 0 when no segmentation is registered for the type, as does
        /// GetCurrentSegmentPercent.
        /// </summary>
        public int GetCurrentSegment(EAttribute type)
        {
            SegmentalAttribute sa;
            if (segmentalAttributes.TryGetValue(type, out sa))
            {
                return sa.CurrentSegment;
            }
            return 0;
        }

        /// <summary>
        /// Segments lie between consecutive fences, so fences {0, 50, 100} give 2. A single fence
        /// {0}, an empty list or an unregistered type all give 0.
        /// </summary>
        public int GetTotalSegment(EAttribute type)
        {
            SegmentalAttribute sa;
            if (segmentalAttributes.TryGetValue(type, out sa))
            {
                if(sa.Fences.Count>0)
                {
                    return sa.Fences.Count - 1;
                }
            }
            return 0;
        }

        public float GetCurrentSegmentPercent(EAttribute type)
        {
            SegmentalAttribute sa;
            if(segmentalAttributes.TryGetValue(type, out sa))
            {
                return sa.CurrentPercent;
            }
            return 0;
        }

        public bool IsDead { get { return rule.IsDead; } }
        public bool IsDying { get { return rule.IsDying; } }

        /// <summary>
        /// Reuses an existing object for the type, so references already held to it, such as
        /// toleranceSA, see the new fences.
        /// </summary>
        public SegmentalAttribute SetSegments(EAttribute type, List<int> fences)
        {
            SegmentalAttribute sa;
            if(!segmentalAttributes.TryGetValue(type, out sa))
            {
                sa = new SegmentalAttribute(this, type);
            }
            sa.Fences = fences;
            segmentalAttributes[type] = sa;

            return sa;
        }

        public SegmentalAttribute GetSegmentalAttribute(EAttribute type)
        {
            SegmentalAttribute sa = null;
            segmentalAttributes.TryGetValue(type, out sa);
            return sa;
        }

        /// <summary>
        /// A non-positive interval or a zero amount registers nothing. An existing recovery for the
        /// same type is re-initialised with the new settings rather than a second one being added.
        /// </summary>
        public void AddRecovery(EAttribute type, int startInterval, int recoverInterval, int recoverValue, GetLimitValue minValue, GetLimitValue maxValue)
        {
            if (recoverInterval <= 0 || recoverValue == 0)
            {
                return;
            }

            RecoverableAttribute ra;
            if (!recoverableAttributes.TryGetValue(type, out ra))
            {
                ra = new RecoverableAttribute();
            }
            ra.Init(this, type, startInterval, recoverInterval, recoverValue, minValue, maxValue);

            recoverableAttributes[type] = ra;
        }

        /// <summary>
        /// Stops the recovery via UnInit before dropping it; types with no recovery are ignored.
        /// </summary>
        public void DelRecovery(EAttribute type)
        {
            RecoverableAttribute ra;
            if (recoverableAttributes.TryGetValue(type, out ra))
            {
                ra.UnInit();
                recoverableAttributes.Remove(type);
            }
        }

        /// <summary>
        /// Zeroes every value before the rule initialises against this object; the rule's dying
        /// event is forwarded through OnDying.
        /// </summary>
        public bool Init(CUnit unit)
        {
            this.Owner = unit;
            for(int i=0; i<attributes.Length; ++i)
            {
                attributes[i] = 0;
            }

            rule.Init(this);
            rule.OnDying += rule_OnDying;

            return true;
        }

        private void rule_OnDying(CUnit unit)
        {
            if(OnDying!=null)
            {
                OnDying(unit);
            }
        }

        static GetLimitValue xs;
        /// <summary>
        /// Robot data is used whenever HeroInfo carries a non-empty robot attribute map. Otherwise
        /// values come from role data and growth tables, and heroes are also registered with the
        /// account's hero development. Either way, the three speeds are then taken from the role
        /// item, overriding any robot values for them.
        /// </summary>
        public void PostInit()
        {
            if (Owner.HeroInfo != null && Owner.HeroInfo.m_oRobotAttr != null && Owner.HeroInfo.m_oRobotAttr.Count > 0)
            {
                _InitRobotAttr();
            }
            else
            {
                _InitNormalAttr();

                if(Owner.RoleItem.nUnitType==EUnitType.EUT_HERO)
                {
                    Owner.Core.GetAccount().HeroDevelop.AddHeroDevelop(Owner);
                }

            }

            RoleItem roleItem = Owner.RoleItem;
            InitValue(EAttribute.ATTR_WALK_SPEED, (int)roleItem.WalkSpeed);
            InitValue(EAttribute.ATTR_RUN_SPEED, (int)roleItem.RunSpeed);
            InitValue(EAttribute.ATTR_ROLL_SPEED, (int)roleItem.RollSpeed);

            // other
            InitValue(EAttribute.ATTR_SKILL_FORWARD_COEF, PercentBase);

            // The rule runs only after all values are in place.
            rule.PostInit();

            unitStatus = Owner.GetComponent(EUnitComponentType.Status) as UnitStatus;
            // Both init paths register ATTR_TOLERANCE segments, so this lookup finds them; without
            // that, the dictionary indexer would throw KeyNotFoundException.
            toleranceSA = segmentalAttributes[EAttribute.ATTR_TOLERANCE];
        }

        public void UnInit()
        {
            // The rule is torn down first, then each recovery is stopped before the tables are
            // emptied.
            rule.UnInit();
            foreach (var ra in recoverableAttributes.Values)
            {
                ra.UnInit();
            }
            recoverableAttributes.Clear();
            segmentalAttributes.Clear();

            unitStatus = null;
        }

        /// <summary>
        /// ATTR_MAX_TOLERANCE is skipped because it is read from the tolerance fences. The map must
        /// still contain it for the fence lookup below, or the SortedDictionary indexer throws.
        /// </summary>
        private void _InitRobotAttr()
        {
            SortedDictionary<EAttribute, int> robotAttr = Owner.HeroInfo.m_oRobotAttr;
            foreach (KeyValuePair<EAttribute, int> it in robotAttr)
            {
                if (it.Key == EAttribute.ATTR_MAX_TOLERANCE)
                {
                    continue;
                }
                InitValue(it.Key, it.Value);

                // A robot starts at full health because its HP is set to its max HP.
                if (it.Key == EAttribute.ATTR_MAX_HP)
                {
                    InitValue(EAttribute.ATTR_HP, it.Value);
                }
            }
            // Level comes from HeroInfo after the loop, overriding any level in the map.
            InitValue(EAttribute.ATTR_LEVEL, Owner.HeroInfo.m_wLevel);

            // Splits max tolerance into two segments by integer division, so 301 gives fences {0,
            // 150, 301}.
            List<int> fences = new List<int>();
            fences.Add(0);
            fences.Add(robotAttr[EAttribute.ATTR_MAX_TOLERANCE] / 2);
            fences.Add(robotAttr[EAttribute.ATTR_MAX_TOLERANCE]);
            SetSegments(EAttribute.ATTR_TOLERANCE, fences);
        }

        private void _InitNormalAttr()
        {
            RoleItem roleItem = Owner.RoleItem;
            InitAttrWithGrowValue();

            InitValue(EAttribute.ATTR_LEVEL, roleItem.Level);
            InitValue(EAttribute.ATTR_SP, roleItem.SP);

            // 耐力值
            InitValue(EAttribute.ATTR_TOLERANCE, roleItem.Tolerance1 + roleItem.Tolerance2 + roleItem.Tolerance3);
            InitValue(EAttribute.ATTR_SKILL_ACCELERATION, PercentBase);
            // Fences are cumulative sums of the three parts, skipping zero parts: 100, 0 and 50
            // give {0, 100, 150}. All zeros give {0}, so max tolerance reads 0 and there are no
            // segments.
            List<int> fences = new List<int>();
            fences.Add(0);
            if (roleItem.Tolerance1 > 0)
            {
                fences.Add(roleItem.Tolerance1);
            }
            if (roleItem.Tolerance2 > 0)
            {
                fences.Add(roleItem.Tolerance1 + roleItem.Tolerance2);
            }
            if (roleItem.Tolerance3 > 0)
            {
                fences.Add(roleItem.Tolerance1 + roleItem.Tolerance2 + roleItem.Tolerance3);
            }
            SetSegments(EAttribute.ATTR_TOLERANCE, fences);

            // Tolerance regenerates only in offline scenes with a positive speed, with start delay
            // 3000 and interval 100, kept between 0 and max tolerance. The lambdas read the bound
            // on each call, so later fence changes take effect.
            if (Owner.Core.Scene.IsOfflineScene && roleItem.ToleranceRecoverySpeed > 0)
            {
                AddRecovery(EAttribute.ATTR_TOLERANCE, 3000, 100, roleItem.ToleranceRecoverySpeed,
                    () =>
                    {
                        return 0;
                    },
                    () =>
                    {
                        return this[EAttribute.ATTR_MAX_TOLERANCE];
                    }
                    );
            }
        }

        private void InitAttrWithGrowValue()
        {
            RoleItem roleItem = Owner.RoleItem;

            // Growth data is used only for heroes with HeroInfo and a grow item. Otherwise the
            // formula gets level 0, no grow item, the role item's star level and grow rate 0.
            bool bShouldCalcAttr = CanCalcAttribute();
            int currentLevel;
            AttributeGrowItem attrGrownItem;
            int currentGrowRate = 0;//与星级相关的成长率
            ushort currentStarLevel = roleItem.StarLevel;

            if (bShouldCalcAttr)
            {                
                attrGrownItem = Owner.Core.AttributeGrowMgr.GetAttributeGrowItem(Owner.RoleItem.ID);
                currentLevel = Owner.HeroInfo.m_wLevel;
                currentStarLevel = Owner.HeroInfo.m_wStarLevel;
                HeroEvolutionCfg evolutionCfgItem = Owner.Core.TableMgr.HeroEvolutionTable.GetHeroEvolutionCfg(Owner.HeroInfo.m_wStarLevel);
                // Without an evolution row for the star level, the grow rate stays 0.
                if (evolutionCfgItem != null)
                {
                    currentGrowRate = (int)evolutionCfgItem.m_dwGrowRate;
                }
            }
            else
            {
                currentLevel = 0;
                attrGrownItem = null;
            }
            for (int j = 0; j < (int)EAttribute.ATTR_END; ++j)
            {
                // Skipped here: level, SP and tolerance are set by the caller, HP is set below,
                // and max tolerance comes from the fences.
                if (   j == (int)EAttribute.ATTR_LEVEL
                    || j == (int)EAttribute.ATTR_TOLERANCE
                    || j == (int)EAttribute.ATTR_SP
                    || j == (int)EAttribute.ATTR_STAR_LEVEL
                    || j == (int)EAttribute.ATTR_HP
                    || j == (int)EAttribute.ATTR_MAX_TOLERANCE
                    )
                {
                        continue;
                }

                InitValue((EAttribute)j, AttributeCalcFormula.CalcAttribute((EAttribute)j, 
                    currentLevel, currentGrowRate, roleItem, attrGrownItem, currentStarLevel)
                );
            }

            // Final values go through the indexer, so change events fire and nothing is clamped.
            // Each one combines its additional and percent attributes computed in the loop.
            this[EAttribute.ATTR_MAX_HP] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAX_HP], this[EAttribute.ATTR_MAX_HP_PERCENT]);
            this[EAttribute.ATTR_PHYSICS_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK], this[EAttribute.ATTR_PHYSICS_ATTACK_PERCENT]);
            this[EAttribute.ATTR_MAGICAL_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK], this[EAttribute.ATTR_MAGICAL_ATTACK_PERCENT]);
            this[EAttribute.ATTR_PHYSICS_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE], this[EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT]);
            this[EAttribute.ATTR_MAGICAL_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE], this[EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT]);
            // HP is set last so the unit starts at its final max HP.
            this[EAttribute.ATTR_HP] = this[EAttribute.ATTR_MAX_HP];
        }

        /// <summary>
        /// True only for heroes with HeroInfo and a grow item for their role ID; the caller fetches
        /// the grow item again.
        /// </summary>
        private bool CanCalcAttribute()
        {
            if (Owner.UnitType != EUnitType.EUT_HERO)
            {
                return false;
            }

            if (Owner.HeroInfo == null)
            {
                return false;
            }

            AttributeGrowItem attrGrownItem = Owner.Core.AttributeGrowMgr.GetAttributeGrowItem(Owner.RoleItem.ID);
            if (attrGrownItem==null)
            {
                return false;
            }

            return true;
        }

    }
}

/*
 * Holds a unit's attribute values in a fixed int array and fills them from a separate base
 * attribute set. Init zeroes the array and hooks the AttributeRule's dying event, which is
 * forwarded as OnDying. PostInit needs Owner, so it must follow Init. It copies the combat values
 * from the base set without events, derives final attack and defence, and builds tolerance
 * segments and optional recovery from the owner's RoleItem. It then sets HP and the speeds. Writes
 * through the indexer raise OnAttributeChanging, which can cancel or replace the value, and then
 * OnAttributeChanged. UnInit releases the rule, every recovery entry and the segment table.
 */
namespace core.unit
{
    using core.script;
    using core.skill;
    using GameCore;
    using System;
    using System.Collections.Generic;
    using OBBENOR;

    public class CopyDerivedAttributes : IAttributes, IUnitComponent
    {
        /// <summary>
        /// Receives this object in Init; IsDead and IsDying are read from it.
        /// </summary>
        private AttributeRule rule = new AttributeRule();
        /// <summary>
        /// Indexed by the EAttribute value; the indexer treats any type at or beyond its 38 entries
        /// as unknown.
        /// </summary>
        private int[] attributes = new int[0x26]; //数组，保存人物各类属性的值
        private Dictionary<EAttribute, SegmentalAttribute> segmentalAttributes = new Dictionary<EAttribute, SegmentalAttribute>();  // 通过SegmentalAttribute（分档属性）来计算attributes
        /// <summary>
        /// Recovery entries per attribute, created by AddRecovery and released by DelRecovery or
        /// UnInit.
        /// </summary>
        private Dictionary<EAttribute, RecoverableAttribute> recoverableAttributes = new Dictionary<EAttribute, RecoverableAttribute>();
        /// <summary>
        /// Source set that PostInit copies the combat values from.
        /// </summary>
        private IAttributes baseAttributes;

        public event AttributeChangingHandler OnAttributeChanging;

        public event AttributeChangedHandler OnAttributeChanged;

        public event core.unit.DyingHandler OnDying;

        public CopyDerivedAttributes(IAttributes baseAttributes)
        {
            this.baseAttributes = baseAttributes;
        }

        /// <summary>
        /// Clamps the value into AttributeProperty.Limits for the type and stores it directly,
        /// raising no change events; the unclamped input is returned, so with a Max of 100 a value
        /// of 150 stores 100 but returns 150.
        /// </summary>
        public int InitValue(EAttribute type, int value)
        {
            int clamped = value;
            if (clamped > AttributeProperty.Limits[type].Max)
            {
                clamped = AttributeProperty.Limits[type].Max;
            }
            else if (clamped < AttributeProperty.Limits[type].Min)
            {
                clamped = AttributeProperty.Limits[type].Min;
            }
            this.attributes[(int)type] = clamped;
            return value;
        }

        public int this[EAttribute type]
        {
            get
            {
                // ATTR_MAX_TOLERANCE is read from the last fence of the tolerance segments rather
                // than the array, so it needs toleranceSA from PostInit; fences 0, 100, 150 give
                // 150.
                switch (type)
                {
                    case EAttribute.ATTR_MAX_TOLERANCE:
                        return this.toleranceSA.Fences[this.toleranceSA.Fences.Count - 1];
                }
                if (type < ((EAttribute)this.attributes.Length))
                {
                    return this.attributes[(int)type];
                }
                // Types past the array are logged and read as 0.
                CLogProcessor.Instance().LOG_CRI("Unknown attribute {0}", new object[] { type });
                return 0;
            }
            set
            {
                // Writes to types past the array are dropped, and writing the value already stored
                // raises no events.
                if (type < ((EAttribute)this.attributes.Length))
                {
                    // Unlike InitValue, the setter does not clamp to the limits.
                    int newValue = value;
                    if (this.attributes[(int)type] != newValue)
                    {
                        if (this.OnAttributeChanging != null)
                        {
                            AttributeChangingArg args = new AttributeChangingArg(type, this.attributes[(int)type], newValue);
                            this.OnAttributeChanging(this, args);
                            // A handler may cancel the write or replace the value; a replacement
                            // is stored and reported even if it equals the old value, since the
                            // equality check ran before the handler.
                            if (args.Cancel)
                            {
                                return;
                            }
                            newValue = args.NewValue;
                        }
                        int oldValue = this.attributes[(int)type];
                        this.attributes[(int)type] = newValue;
                        if (this.OnAttributeChanged != null)
                        {
                            AttributeChangedArg arg = new AttributeChangedArg(type, oldValue, newValue);
                            this.OnAttributeChanged(this, arg);
                        }
                    }
                }
            }
        }

        public int GetCurrentSegment(EAttribute type)
        {
            SegmentalAttribute attribute;
            if (this.segmentalAttributes.TryGetValue(type, out attribute))
            {
                return attribute.CurrentSegment;
            }
            return 0;
        }

        public int GetTotalSegment(EAttribute type)
        {
            SegmentalAttribute attribute;
            // Fences are segment boundaries, so n fences make n - 1 segments; fences 0, 100, 150
            // give 2.
            if (this.segmentalAttributes.TryGetValue(type, out attribute) && (attribute.Fences.Count > 0))
            {
                return (attribute.Fences.Count - 1);
            }
            return 0;
        }

        public float GetCurrentSegmentPercent(EAttribute type)
        {
            SegmentalAttribute attribute;
            if (this.segmentalAttributes.TryGetValue(type, out attribute))
            {
                return attribute.CurrentPercent;
            }
            return 0f;
        }

        // 设置分档
        public SegmentalAttribute SetSegments(EAttribute type, List<int> segments)
        {
            SegmentalAttribute segmentalAttribute;
            if (!this.segmentalAttributes.TryGetValue(type, out segmentalAttribute))
            {
                // An existing segment object is kept and only its fences are replaced.
                segmentalAttribute = new SegmentalAttribute(this, type);
            }
            segmentalAttribute.Fences = segments;
            this.segmentalAttributes[type] = segmentalAttribute;
            return segmentalAttribute;
        }

        public void AddRecovery(EAttribute type, int startInterval, int recoverInterval, int recoverValue, GetLimitValue minValue, GetLimitValue maxValue)
        {
            // A non-positive interval or a zero amount adds nothing and leaves any existing
            // recovery in place.
            if ((recoverInterval > 0) && (recoverValue != 0))
            {
                RecoverableAttribute attribute;
                if (!this.recoverableAttributes.TryGetValue(type, out attribute))
                {
                    attribute = new RecoverableAttribute();
                }
                // An existing entry is re-initialised with the new settings instead of being
                // replaced.
                attribute.Init(this, type, startInterval, recoverInterval, recoverValue, minValue, maxValue);
                this.recoverableAttributes[type] = attribute;
            }
        }

        public void DelRecovery(EAttribute type)
        {
            RecoverableAttribute attribute;
            if (this.recoverableAttributes.TryGetValue(type, out attribute))
            {
                // The entry is released before it leaves the table.
                attribute.UnInit();
                this.recoverableAttributes.Remove(type);
            }
        }

        public SegmentalAttribute GetSegmentalAttribute(EAttribute type)
        {
            SegmentalAttribute attribute = null;
            // Returns null when the type has no segments.
            this.segmentalAttributes.TryGetValue(type, out attribute);
            return attribute;
        }

        public bool IsDead
        {
            get
            {
                return this.rule.IsDead;
            }
        }

        public bool IsDying
        {
            get
            {
                return this.rule.IsDying;
            }
        }

        public EUnitComponentType Type
        {
            get
            {
                return EUnitComponentType.Attribute;
            }
        }

        public CUnit Owner { get; private set; }

        public bool Init(CUnit unit)
        {
            this.Owner = unit;
            for (int i = 0; i < this.attributes.Length; i++)
            {
                this.attributes[i] = 0;
            }
            // The rule is initialised after the array is zeroed, and its dying event is forwarded
            // as OnDying.
            this.rule.Init(this);
            this.rule.OnDying += new core.unit.DyingHandler(this.rule_OnDying);
            return true;
        }

        private void rule_OnDying(CUnit unit)
        {
            if (this.OnDying != null)
            {
                this.OnDying(unit);
            }
        }

        public void PostInit()
        {
            RoleItem roleItem = this.Owner.RoleItem;
            // The base values go through InitValue, so they are clamped and raise no change
            // events.
            InitValue(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, baseAttributes[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK]);
            InitValue(EAttribute.ATTR_PHYSICS_ATTACK_PERCENT, baseAttributes[EAttribute.ATTR_PHYSICS_ATTACK_PERCENT]);
            InitValue(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, baseAttributes[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK]);
            InitValue(EAttribute.ATTR_MAGICAL_ATTACK_PERCENT, baseAttributes[EAttribute.ATTR_MAGICAL_ATTACK_PERCENT]);
            InitValue(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, baseAttributes[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE]);
            InitValue(EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT, baseAttributes[EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT]);
            InitValue(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, baseAttributes[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE]);
            InitValue(EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT, baseAttributes[EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT]);
            InitValue(EAttribute.ATTR_MAX_TOLERANCE, baseAttributes[EAttribute.ATTR_MAX_TOLERANCE]);
            InitValue(EAttribute.ATTR_TOLERANCE, baseAttributes[EAttribute.ATTR_TOLERANCE]);
            InitValue(EAttribute.ATTR_MORTAL_RATE, baseAttributes[EAttribute.ATTR_MORTAL_RATE]);
            InitValue(EAttribute.ATTR_MORTAL_RESIST_RATE, baseAttributes[EAttribute.ATTR_MORTAL_RESIST_RATE]);
            InitValue(EAttribute.ATTR_MORTAL_AMPLIFY, baseAttributes[EAttribute.ATTR_MORTAL_AMPLIFY]);
            InitValue(EAttribute.ATTR_MORTAL_REDUCTION, baseAttributes[EAttribute.ATTR_MORTAL_REDUCTION]);
            InitValue(EAttribute.ATTR_DASH_RATE, baseAttributes[EAttribute.ATTR_DASH_RATE]);
            InitValue(EAttribute.ATTR_DASH_REDUCTION, baseAttributes[EAttribute.ATTR_DASH_REDUCTION]);
            InitValue(EAttribute.ATTR_DAMAGE_RESIST, baseAttributes[EAttribute.ATTR_DAMAGE_RESIST]);
            InitValue(EAttribute.ATTR_DAMAGE_STRIKE, baseAttributes[EAttribute.ATTR_DAMAGE_STRIKE]);
            InitValue(EAttribute.ATTR_SP, baseAttributes[EAttribute.ATTR_SP]);
            InitValue(EAttribute.ATTR_HEAL, baseAttributes[EAttribute.ATTR_HEAL]);
            InitValue(EAttribute.ATTR_SKILL_ACCELERATION, baseAttributes[EAttribute.ATTR_SKILL_ACCELERATION]);
            InitValue(EAttribute.ATTR_DAMAGE_COEF, baseAttributes[EAttribute.ATTR_DAMAGE_COEF]);
            InitValue(EAttribute.ATTR_BE_HEALED, baseAttributes[EAttribute.ATTR_BE_HEALED]);
            InitValue(EAttribute.ATTR_TOLERANCE_REDUCTION_COEF, baseAttributes[EAttribute.ATTR_TOLERANCE_REDUCTION_COEF]);

            // The final values are written through the indexer, so change handlers see them.
            this[EAttribute.ATTR_PHYSICS_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK], this[EAttribute.ATTR_PHYSICS_ATTACK_PERCENT]);
            this[EAttribute.ATTR_MAGICAL_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK], this[EAttribute.ATTR_MAGICAL_ATTACK_PERCENT]);
            this[EAttribute.ATTR_PHYSICS_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE], this[EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT]);
            // ATTR_MAGICAL_DEFENCE_PERCENT is copied above from the base set, like the physics
            // defence percent.
            this[EAttribute.ATTR_MAGICAL_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE], this[EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT]);

            // 抗性相关属性的第0段设为0,第1段t1，第2段t1+上段，第三段xxx
            // 用于调整人物抗性属性

            // 初始化"ATTR_TOLERANCE"分量，分档后
            // segmentalAttributes：抗性属性
            List<int> segments = new List<int>();
            // The first fence is always 0 and each positive tolerance adds a running total;
            // Tolerance1 100, Tolerance2 50 and Tolerance3 0 give fences 0, 100, 150. All zeros
            // leave only the fence 0, so the maximum tolerance is 0.
            segments.Add(0);
            if (roleItem.Tolerance1 > 0)
            {
                segments.Add(roleItem.Tolerance1);
            }
            if (roleItem.Tolerance2 > 0)
            {
                segments.Add(roleItem.Tolerance1 + roleItem.Tolerance2);
            }
            if (roleItem.Tolerance3 > 0)
            {
                segments.Add(roleItem.Tolerance1 + (roleItem.Tolerance2 + roleItem.Tolerance3));
            }
            this.SetSegments(EAttribute.ATTR_TOLERANCE, segments); 

            // Tolerance recovers only in an offline scene with a positive recovery speed; the
            // upper bound is a lambda that reads the maximum tolerance when it is called, not a
            // value fixed now.
            if ((this.Owner.Core.Scene.IsOfflineScene) && (roleItem.ToleranceRecoverySpeed > 0))
            {
                this.AddRecovery(EAttribute.ATTR_TOLERANCE, 3000, 100, roleItem.ToleranceRecoverySpeed, () => 0, () => { return this[EAttribute.ATTR_MAX_TOLERANCE]; });
            }
            
            // 在 this 中设置，人物最大 HP
            InitValue(EAttribute.ATTR_ADDITIONAL_MAX_HP, roleItem.HP);
            // ATTR_MAX_HP_PERCENT is not set in PostInit, so this reads whatever the array holds,
            // which is 0 after Init unless something wrote it in between.
            this[EAttribute.ATTR_MAX_HP] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAX_HP], this[EAttribute.ATTR_MAX_HP_PERCENT]);
            // 人物当前血=人物最大血
            this[EAttribute.ATTR_HP] = this[EAttribute.ATTR_MAX_HP];

            // Speeds are cast to int from the RoleItem and clamped by InitValue.
            InitValue(EAttribute.ATTR_WALK_SPEED, ((int)roleItem.WalkSpeed));
            InitValue(EAttribute.ATTR_RUN_SPEED, ((int)roleItem.RunSpeed));
            InitValue(EAttribute.ATTR_ROLL_SPEED, ((int)roleItem.RollSpeed));

            InitValue(EAttribute.ATTR_SKILL_FORWARD_COEF, 10000);
            this.rule.PostInit();
            // Until this line toleranceSA is null, so ATTR_MAX_TOLERANCE must not be read through
            // the indexer before it runs.
            this.toleranceSA = this.segmentalAttributes[EAttribute.ATTR_TOLERANCE];
        }

        public void UnInit()
        {
            this.rule.UnInit();
            // Each recovery entry is released before both tables are cleared.
            foreach (RecoverableAttribute attribute in this.recoverableAttributes.Values)
            {
                attribute.UnInit();
            }
            this.recoverableAttributes.Clear();
            this.segmentalAttributes.Clear();
        }

        /// <summary>
        /// Cached tolerance segments behind the ATTR_MAX_TOLERANCE getter; set at the end of
        /// PostInit.
        /// </summary>
        private SegmentalAttribute toleranceSA;
    }
}

/*
 * Presents a unit's attributes as one view in which a fixed set of HP and movement-speed
 * attributes is stored locally and every other attribute passes through to a wrapped base
 * attribute set. Reads, writes and initial values branch on IsSeperatedAttribute, while segment
 * and recovery calls always go to the base set. As a unit component it needs Init first, which
 * clears local values and binds the death rule, then PostInit, which derives HP and speeds from
 * the owner's role data and starts relaying the base set's change events for non-local attributes.
 * UnInit removes that relay.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace core.unit
{
        public class DerivedAttributes : IAttributes, IUnitComponent
        {
                /// <summary>
                /// Receives this object in Init and raises the dying event that rule_OnDying
                /// relays; IsDead and IsDying read straight from it.
                /// </summary>
                private AttributeRule rule = new AttributeRule();
                /// <summary>
                /// Indexed by the numeric value of EAttribute, so every attribute listed in
                /// IsSeperatedAttribute must have an enum value below 38.
                /// </summary>
                private int[] attributes = new int[38];     // 分拆出来的属性

                public IAttributes BaseAttributes { get; private set; }
                
                // 构造函数
                public DerivedAttributes(IAttributes baseAttr)
                {
                        this.BaseAttributes = baseAttr;
                }

                public event AttributeChangingHandler OnAttributeChanging;
                public event AttributeChangedHandler OnAttributeChanged;
                public event DyingHandler OnDying;

                /// <summary>
                /// These seven attributes live in the local array; any other attribute lives only
                /// in BaseAttributes. Adding a case here moves that attribute's storage and events
                /// into this class.
                /// </summary>
                private bool IsSeperatedAttribute(EAttribute attr)
                {
                        switch (attr)
                        {
                                case EAttribute.ATTR_MAX_HP:
                                case EAttribute.ATTR_ADDITIONAL_MAX_HP:
                                case EAttribute.ATTR_MAX_HP_PERCENT:
                                case EAttribute.ATTR_HP:
                                case EAttribute.ATTR_WALK_SPEED:
                                case EAttribute.ATTR_RUN_SPEED:
                                case EAttribute.ATTR_ROLL_SPEED:
                                        return true;

                                default:
                                        return false;
                        }
                }

                /// <summary>
                /// Local attributes are clamped to AttributeProperty.Limits before storing and
                /// raise no events; with a Max of 300, passing 500 stores 300, yet the method still
                /// returns the unclamped 500. Other attributes go to the base set's InitValue.
                /// </summary>
                public int InitValue(EAttribute type, int value)
                {
                        if (IsSeperatedAttribute(type))
                        {
                                int newValue = value;

                                if (newValue > AttributeProperty.Limits[type].Max)
                                {
                                        newValue = AttributeProperty.Limits[type].Max;
                                }
                                else if (newValue < AttributeProperty.Limits[type].Min)
                                {
                                        newValue = AttributeProperty.Limits[type].Min;
                                }

                                attributes[(int)type] = newValue;
                        }
                        else
                        {
                                BaseAttributes.InitValue(type, value);
                        }

                        return value;
                }

                public int this[EAttribute type]
                {
                        get
                        {
                                if (IsSeperatedAttribute(type))
                                {
                                        return attributes[(int)type];
                                }
                                
                                return BaseAttributes[type];
                        }

                        // Local writes are not clamped. Writing the current value again returns
                        // without any event. A changing listener can cancel the write or replace
                        // the value, and the changed event then reports the old value and the
                        // value actually stored. Non-local writes go to the base set, whose events
                        // reach listeners here only through the relay attached in PostInit.
                        set
                        {
                                if (IsSeperatedAttribute(type))
                                {
                                        int newValue = value;

                                        if (attributes[(int)type] == newValue) return;

                                        // 发出变更事件
                                        if (this.OnAttributeChanging != null)
                                        {
                                                AttributeChangingArg arg = new AttributeChangingArg(type, attributes[(int)type], newValue);
                                                this.OnAttributeChanging(this, arg);
                                                // 取消
                                                if (arg.Cancel) return;
                                                // 再改变
                                                newValue = arg.NewValue;
                                        }

                                        int orgValue = attributes[(int)type];
                                        attributes[(int)type] = newValue;

                                        // 发出更改通知
                                        if (this.OnAttributeChanged != null)
                                        {
                                                AttributeChangedArg arg = new AttributeChangedArg(type, orgValue, newValue);
                                                this.OnAttributeChanged(this, arg);
                                        }
                                }
                                else
                                {
                                        BaseAttributes[type] = value;
                                }
                        }
                }

                public int GetCurrentSegment(EAttribute type)
                {
                        return BaseAttributes.GetCurrentSegment(type);
                }

                public int GetTotalSegment(EAttribute type)
                {
                        return BaseAttributes.GetTotalSegment(type);
                }

                public float GetCurrentSegmentPercent(EAttribute type)
                {
                        return BaseAttributes.GetCurrentSegmentPercent(type);
                }

                public SegmentalAttribute SetSegments(EAttribute type, List<int> segments)
                {
                        return BaseAttributes.SetSegments(type, segments);
                }

                public SegmentalAttribute GetSegmentalAttribute(EAttribute type)
                {
                        return BaseAttributes.GetSegmentalAttribute(type);
                }

                public void AddRecovery(EAttribute type, int startInterval, int recoverInterval, int recoverValue, GetLimitValue minValue, GetLimitValue maxValue)
                {
                        BaseAttributes.AddRecovery(type, startInterval, recoverInterval, recoverValue, minValue, maxValue);
                }

                public void DelRecovery(EAttribute type)
                {
                        BaseAttributes.DelRecovery(type);
                }

                // 死亡
                public bool IsDead
                {
                        get { return rule.IsDead; }
                }

                public bool IsDying
                {
                        get { return rule.IsDying; }
                }

                #region IUnitComponent 成员

                public EUnitComponentType Type
                {
                        get { return EUnitComponentType.Attribute; }
                }

                public GameCore.CUnit Owner { get; private set; }

                /// <summary>
                /// Owner must be set here because PostInit reads Owner.RoleItem.
                /// </summary>
                public bool Init(GameCore.CUnit unit)
                {
                        Owner = unit;
                        for (int i = 0; i < attributes.Length; ++i )
                        {
                                attributes[i] = 0;
                        }
                        rule.Init(this);
                        rule.OnDying += new DyingHandler(this.rule_OnDying);
                        return true;
                }

                /// <summary>
                /// Relays the rule's dying notification to subscribers of this object's OnDying,
                /// passing the unit on unchanged.
                /// </summary>
                private void rule_OnDying(GameCore.CUnit unit)
                {
                        if (this.OnDying != null)
                        {
                                OnDying(unit);
                        }
                }

                /// <summary>
                /// ADDITIONAL_MAX_HP is seeded from the role's HP, then MAX_HP is computed from it
                /// and MAX_HP_PERCENT, which is still 0 from Init unless set in between. HP then
                /// starts at that maximum. These two go through the indexer, so change listeners
                /// already attached see them.
                /// </summary>
                public void PostInit()
                {
                        GameCore.RoleItem roleItem = Owner.RoleItem;
                        InitValue(EAttribute.ATTR_ADDITIONAL_MAX_HP, roleItem.HP);

                        this[EAttribute.ATTR_MAX_HP] = GameCore.AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAX_HP], this[EAttribute.ATTR_MAX_HP_PERCENT]);
                        this[EAttribute.ATTR_HP] = this[EAttribute.ATTR_MAX_HP];

                        InitValue(EAttribute.ATTR_WALK_SPEED, (int)roleItem.WalkSpeed);
                        InitValue(EAttribute.ATTR_RUN_SPEED, (int)roleItem.RunSpeed);
                        InitValue(EAttribute.ATTR_ROLL_SPEED, (int)roleItem.RollSpeed);

                        // ATTR_SKILL_FORWARD_COEF is not a local attribute, so this goes to the
                        // base set's InitValue.
                        InitValue(EAttribute.ATTR_SKILL_FORWARD_COEF, 10000);

                        rule.PostInit();

                        // The relay is attached only now, so base-set changes made earlier,
                        // including any during rule.PostInit, do not reach this object's
                        // listeners.
                        BaseAttributes.OnAttributeChanging += new AttributeChangingHandler(BaseAttributes_OnAttributeChanging);
                        BaseAttributes.OnAttributeChanged += new AttributeChangedHandler(BaseAttributes_OnAttributeChanged);
                }

                /// <summary>
                /// Only non-local attributes are relayed, so a local attribute never yields a
                /// second event from the base set. The sender passed on is the base set, not this
                /// object.
                /// </summary>
                void BaseAttributes_OnAttributeChanged(object sender, AttributeChangedArg e)
                {
                        if (!IsSeperatedAttribute(e.Attribute))
                        {
                                if (this.OnAttributeChanged != null)
                                {
                                        this.OnAttributeChanged(sender, e);
                                }
                        }
                }

                /// <summary>
                /// Listeners here receive the base set's own argument object, so any Cancel or
                /// NewValue they set lands on that object.
                /// </summary>
                void BaseAttributes_OnAttributeChanging(object sender, AttributeChangingArg e)
                {
                        if (!IsSeperatedAttribute(e.Attribute))
                        {
                                if (this.OnAttributeChanging != null)
                                {
                                        this.OnAttributeChanging(sender, e);
                                }
                        }
                }

                /// <summary>
                /// Undoes the rule setup and detaches the relay added in PostInit.
                /// </summary>
                public void UnInit()
                {
                        rule.UnInit();
                        this.BaseAttributes.OnAttributeChanged -= BaseAttributes_OnAttributeChanged;
                        this.BaseAttributes.OnAttributeChanging -= BaseAttributes_OnAttributeChanging;
                }

                #endregion
        }
}

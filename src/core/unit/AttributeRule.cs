/*
 * Enforces attribute rules for one unit's attribute set by hooking its changing and changed
 * events. Before a value is stored, the changing handler clamps it to the global limits and caps
 * HP and tolerance at their maxima. After a value is stored, the changed handler posts an
 * AttributeChangedMessage and recomputes derived stats from their additional value and percent. It
 * also keeps HP in step with max HP, schedules a tolerance refill after tolerance breaks, and runs
 * the death sequence when HP reaches zero. The call order is Init, PostInit, then UnInit to
 * detach.
 */
using System;
using core.message;
using GameCore;
using core.utility;

namespace core.unit
{
	public class AttributeRule
	{
		/// <summary>
		/// Set only in PostInit. Until then it is null, and max-tolerance changes do not move its
		/// last fence.
		/// </summary>
		SegmentalAttribute tolerance;
		public AttributeRule()
		{
		}

		public bool Init(IAttributes attr)
		{
			if (attr == null) {
				return false;
			}
            // Resetting the flags lets a reused rule start out alive.
            IsDead = false;
            IsDying = false;

			this.Attributes = attr;
			Attributes.OnAttributeChanging +=
				new AttributeChangingHandler(Attributes_OnAttributeChanging);
            Attributes.OnAttributeChanged +=
                new AttributeChangedHandler(Attributes_OnAttributeChanged);
			return true;
		}

		public void PostInit()
		{
			tolerance = Attributes.GetSegmentalAttribute(EAttribute.ATTR_TOLERANCE);
		}

		public void UnInit()
		{
			Attributes.OnAttributeChanging -=
				new AttributeChangingHandler(Attributes_OnAttributeChanging);
            Attributes.OnAttributeChanged -=
                new AttributeChangedHandler(Attributes_OnAttributeChanged);
		}

		void Attributes_OnAttributeChanging(object sender, AttributeChangingArg e)
		{
			int newValue = e.NewValue;

			//各个属性的最大最小值设定
			if (newValue > AttributeProperty.Limits[e.Attribute].Max) {
				newValue = AttributeProperty.Limits[e.Attribute].Max;
			}
            else if (newValue < AttributeProperty.Limits[e.Attribute].Min)
            {
                newValue = AttributeProperty.Limits[e.Attribute].Min;
            }
			switch (e.Attribute) {
				case EAttribute.ATTR_HP:
					if (newValue > Attributes[EAttribute.ATTR_MAX_HP]) {
						newValue = Attributes[EAttribute.ATTR_MAX_HP];
					}
					break;
				case EAttribute.ATTR_TOLERANCE:
					if (newValue > Attributes[EAttribute.ATTR_MAX_TOLERANCE]) {
						newValue = Attributes[EAttribute.ATTR_MAX_TOLERANCE];
					}
					break;
			}
			// The clamped value is written back into the event argument in place.
			e.NewValue = newValue;
		}

		void Attributes_OnAttributeChanged(object sender, AttributeChangedArg e)
		{
			//发出属性改变的消息
			Message msg =
				new AttributeChangedMessage(Attributes, e.Attribute,
					e.OldValue, e.NewValue);
			// A message is posted for every change, before any derived attributes below are
			// recomputed.
			Attributes.Owner.Core.MessageDispatcher.PostMessage(msg);

			switch (e.Attribute) {
				case EAttribute.ATTR_MAX_TOLERANCE: {
						if (tolerance != null) {
							// The last fence of the segmented tolerance follows the new maximum.
							tolerance.SetFence(tolerance.Fences.Count - 1, e.NewValue);
						}
					}
					break;
				case EAttribute.ATTR_ADDITIONAL_MAX_HP:
                    {
						// Example: additional max HP 1000 with percent 2000 gives max HP 1200. HP
						// is then refilled to 1200. A percent change below refills HP the same
						// way.
						Attributes[EAttribute.ATTR_MAX_HP] =
							(int)((e.NewValue) * (1 + Attributes[EAttribute.ATTR_MAX_HP_PERCENT] / 10000.0));
						Attributes[EAttribute.ATTR_HP] = Attributes[EAttribute.ATTR_MAX_HP];
					} 
					break;
				case EAttribute.ATTR_MAX_HP_PERCENT: {
						Attributes[EAttribute.ATTR_MAX_HP] =
							(int)(Attributes[EAttribute.ATTR_ADDITIONAL_MAX_HP] * (1 + e.NewValue / 10000.0));
						Attributes[EAttribute.ATTR_HP] = Attributes[EAttribute.ATTR_MAX_HP];
					}
					break;
				case EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK:
                    {
						Attributes[EAttribute.ATTR_PHYSICS_ATTACK] =
							(int)((e.NewValue) * (1 + Attributes[EAttribute.ATTR_PHYSICS_ATTACK_PERCENT] / 10000.0));
					}
					break;
				case EAttribute.ATTR_PHYSICS_ATTACK_PERCENT:
                    {
						Attributes[EAttribute.ATTR_PHYSICS_ATTACK] =
							(int)(Attributes[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK] * (1 + e.NewValue / 10000.0));
					}
					break;
				case EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE:
                    {
						Attributes[EAttribute.ATTR_PHYSICS_DEFENCE] =
							(int)((e.NewValue) * (1 + Attributes[EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT] / 10000.0));
					}
					break;
				case EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT:
                    {
						Attributes[EAttribute.ATTR_PHYSICS_DEFENCE] =
							(int)(Attributes[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE] * (1 + e.NewValue / 10000.0));
					}
					break;
				case EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK:
                    {
						Attributes[EAttribute.ATTR_MAGICAL_ATTACK] =
							(int)((e.NewValue) * (1 + Attributes[EAttribute.ATTR_MAGICAL_ATTACK_PERCENT] / 10000.0));
					}
					break;
				case EAttribute.ATTR_MAGICAL_ATTACK_PERCENT:
                    {
						Attributes[EAttribute.ATTR_MAGICAL_ATTACK] =
							(int)(Attributes[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK] * (1 + e.NewValue / 10000.0));
					}
					break;
				case EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE:
                    {
						Attributes[EAttribute.ATTR_MAGICAL_DEFENCE] =
							(int)((e.NewValue) * (1 + Attributes[EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT] / 10000.0));
					}
					break;
				case EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT:
                    {
						Attributes[EAttribute.ATTR_MAGICAL_DEFENCE] =
							(int)(Attributes[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE] * (1 + e.NewValue / 10000.0));
					}
					break;
				case EAttribute.ATTR_TOLERANCE:{
						// Only a drop from positive to zero or below schedules the refill. The
						// delay is 3000 unless the role's ToleranceRecoveryTime is positive, and
						// the timer restores tolerance to its current maximum.
						if (e.NewValue <= 0 && e.OldValue > 0) {
							//恢复时间计算
							uint extraTime = 3000;
							if ((sender as IAttributes).Owner.RoleItem.ToleranceRecoveryTime > 0) {
								extraTime = (uint)(sender as IAttributes).Owner.RoleItem.ToleranceRecoveryTime;
							}

                            GeneralTimer lTimer1 =
								new GeneralTimer(Attributes.Owner.Core, () => {
									Attributes[EAttribute.ATTR_TOLERANCE] = Attributes[EAttribute.ATTR_MAX_TOLERANCE];
                                }, extraTime, 1, 0);
							lTimer1.Install();
						}
					}
					break;
				case EAttribute.ATTR_MAX_HP: {
						// Raising max HP from 1000 to 1200 with HP 500 gives HP 700. Lowering it
						// to 600 with HP 700 cuts HP to 600, while HP 400 is left unchanged.
						if (e.NewValue > e.OldValue) {
							Attributes[EAttribute.ATTR_HP] = 
								Attributes[EAttribute.ATTR_HP] + (e.NewValue - e.OldValue);
                        }
						else if (Attributes[EAttribute.ATTR_HP] > e.NewValue) {
							Attributes[EAttribute.ATTR_HP] = e.NewValue;
						}
					}
					break;
				case EAttribute.ATTR_HP: {
						// Death runs only when HP crosses from positive to zero or below, so
						// further writes of zero do not repeat it. IsDying is true only while
						// OnDying handlers run, while IsDead stays true until Init resets it.
						if (e.NewValue <= 0 && e.OldValue > 0) {
							OBBENOR.CLogProcessor.Instance().LOG_DBG("Unit {0} died, Tolerance {1} segment {2}",
								Attributes.Owner.UnitID, Attributes[EAttribute.ATTR_TOLERANCE],
								Attributes.GetCurrentSegment(EAttribute.ATTR_TOLERANCE));
							IsDying = true;
                            IsDead = true;
							// The died message is posted before OnDying subscribers run.
							Message diedMsg = new UnitDiedMessage(Attributes.Owner);
							Attributes.Owner.Core.MessageDispatcher.PostMessage(diedMsg);
							if (OnDying != null) {
								OnDying(Attributes.Owner);
                            }
							IsDying = false;
                        }
                    }
					break;
			}
		}

		public event DyingHandler OnDying;

		//记录Unit是否死亡
        public bool IsDead
        {
            get;
            private set;
        }
        //记录Unit是否处于死亡中
        public bool IsDying
        {
            get;
            private set;
        }

		public IAttributes Attributes
		{
			get;
			private set;
		}
	}
}

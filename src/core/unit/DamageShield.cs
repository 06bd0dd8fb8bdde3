/*
 * Keeps a unit's damage shields and lets them soak up incoming damage. Shields sit in one list per
 * EShieldType, created lazily on the first AddShield. RealAbsorbDamage runs the damage through the
 * list matching the damage type and then through the Both list, each shield taking a share of what
 * is left. A shield that runs out raises OnEmpty, which this class turns into OnRemovedShield, and
 * emptied entries are dropped from their lists after each pass. Mixture damage is split into
 * physical and magical halves, with one absorb message posted only when both halves are fully
 * absorbed.
 */
namespace core.unit
{
    using core.buff;
    using core.skill;
    using GameCore;
    using System;
    using System.Collections.Generic;
    using OBBENOR;

    public class DamageShield : IUnitComponent
    {
        /// <summary>
        /// Three lists indexed by shield type; the array is null until the first shield is added,
        /// and each list is null until that type gets a shield.
        /// </summary>
        private List<Shield>[] shields;

        // 护盾
        public event Action<Shield> OnAddedShield;
        public event Action<Shield> OnRemovedShield;

        public EUnitComponentType Type
        {
            get
            {
                return EUnitComponentType.DamageShield;
            }
        }

        public CUnit Owner { get; private set; }

        public bool Init(CUnit unit)
        {
            this.Owner = unit;
            return true;
        }

        public void UnInit()
        {
        }

        public Shield AddShield(EShieldType type, double absortPercent, int maxAbsorb, int maxCount, EShowMessage showMessage, IBuffWrapper buff)
        {
            // A shield with zero absorb, zero count or zero percent is refused and null is
            // returned. Negative values pass: a negative maxAbsorb never shrinks, so only the
            // count can empty the shield, and a negative maxCount never counts down.
            if ((maxAbsorb != 0) && ((maxCount != 0) && (absortPercent != 0.0)))
            {
                if (this.shields == null)
                {
                    this.shields = new List<Shield>[3];
                }
                if (this.shields[(int)type] == null)
                {
                    this.shields[(int)type] = new List<Shield>();
                }
                Shield item = new Shield(type, maxAbsorb, maxCount, absortPercent, showMessage, this, buff);
                this.shields[(int)type].Add(item);
                // When the shield empties, the private RemoveShield raises OnRemovedShield; the
                // list entry itself is dropped later by RealAbsorbDamage.
                item.OnEmpty += new Action<Shield>(this.RemoveShield);
                if (this.OnAddedShield != null)
                {
                    this.OnAddedShield(item);
                }
                return item;
            }
            return null;
        }

        public bool RemoveShield(EShieldType type, Shield shield)
        {
            bool removed = false;
            // Only a non-empty shield is removed here, since an empty one has already been
            // reported through OnEmpty and is cleared by RealAbsorbDamage.
            if (((shield != null) && (this.shields != null)) && ((this.shields[(int)type] != null) && !shield.Empty))
            {
                removed = this.shields[(int)type].Remove(shield);
                if (removed && (this.OnRemovedShield != null))
                {
                    this.OnRemovedShield(shield);
                }
            }
            return removed;
        }

        // 摧毁盾
        private void RemoveShield(Shield shield)
        {
            // Raises only the event and leaves the list untouched.
            if (((shield != null) && (this.shields != null)) && ((this.shields[(int)shield.Type] != null) && (this.OnRemovedShield != null)))
            {
                this.OnRemovedShield(shield);
            }
        }

        public bool AbsorbDamage(EDamageType type, int damage, out int left)
        {
            bool absorbed = false;
            left = damage;
            if (type != EDamageType.Mixture)
            {
                absorbed = this.RealAbsorbDamage(type, damage, out left, false);
            }
            else
            {
                int physicalLeft = 0;
                // The odd point goes to the magical half, so 101 becomes 50 physical and 51
                // magical; per-shield messages are suppressed for both halves.
                absorbed = this.RealAbsorbDamage(EDamageType.Physical, damage / 2, out physicalLeft, true);
                int magicalLeft = 0;
                absorbed |= this.RealAbsorbDamage(EDamageType.Magical, damage - damage / 2, out magicalLeft, true);
                left = physicalLeft + magicalLeft;
                // One absorb message covers the whole hit, posted only when neither half has
                // anything left.
                if (left == 0)
                {
                    SkillAbsorbMessage message = new SkillAbsorbMessage(this.Owner);
                    this.Owner.Core.MessageDispatcher.PostMessage(message);
                }
            }
            return absorbed;
        }

        /// <summary>
        /// Returns true only when a shield with ShowMessage Yes takes the rest of the damage to 0
        /// and bMixture is false; partial soaking leaves it false while left still shrinks.
        /// </summary>
        private bool RealAbsorbDamage(EDamageType type, int damage, out int left, bool bMixture = false)
        {
            left = damage;
            if (this.shields == null)
            {
                return false;
            }
            bool absorbed = false;
            int index = 0;
            if (this.shields[(int)type] != null)
            {
                // Shields are used in the order they were added, and the loop stops once nothing
                // is left; empty shields pass the damage through unchanged.
                while ((left > 0) && (index < this.shields[(int)type].Count))
                {
                    Shield shield = this.shields[(int)type][index++];
                    left = shield.Absorb(left);
                    if (((left == 0) && !bMixture) && (shield.ShowMessage == EShowMessage.Yes))
                    {
                        // A shield with negative LeftAbsorb has no cap on what it soaks, so it
                        // reports invincibility instead of an absorb.
                        if (shield.LeftAbsorb >= 0)
                        {
                            SkillAbsorbMessage message = new SkillAbsorbMessage(this.Owner);
                            this.Owner.Core.MessageDispatcher.PostMessage(message);
                        }
                        else
                        {
                            SkillInvincibleMessage message = new SkillInvincibleMessage(this.Owner);
                            this.Owner.Core.MessageDispatcher.PostMessage(message);
                        }
                        absorbed = true;
                    }
                }
                // Emptied shields are removed after the loop so the index stays valid while
                // iterating.
                this.shields[(int)type].RemoveAll(s => s.Empty);
            }
            index = 0;
            // The Both list then takes whatever the type-specific shields left over.
            if (this.shields[(int)EShieldType.Both] != null)
            {
                while ((left > 0) && (index < this.shields[(int)EShieldType.Both].Count))
                {
                    Shield shield = this.shields[(int)EShieldType.Both][index++];
                    left = shield.Absorb(left);
                    if (((left == 0) && !bMixture) && (shield.ShowMessage == EShowMessage.Yes))
                    {
                        if (shield.LeftAbsorb >= 0)
                        {
                            SkillAbsorbMessage message = new SkillAbsorbMessage(this.Owner);
                            this.Owner.Core.MessageDispatcher.PostMessage(message);
                        }
                        else
                        {
                            SkillInvincibleMessage message = new SkillInvincibleMessage(this.Owner);
                            this.Owner.Core.MessageDispatcher.PostMessage(message);
                        }
                        absorbed = true;
                    }
                }
                this.shields[(int)EShieldType.Both].RemoveAll(s => s.Empty);
            }
            return absorbed;
        }

        public void PostInit()
        {
        }

        public class Shield
        {
            public Shield(EShieldType type, int maxAbsorb, int maxCount, double absorbPercent, EShowMessage showMessage, DamageShield mgr, IBuffWrapper buff)
            {
                this.Type = type;
                this.MaxAbsorb = maxAbsorb;
                this.MaxCount = maxCount;
                this.AbsorbPercent = absorbPercent;
                this.LeftAbsorb = maxAbsorb;
                this.LeftCount = maxCount;
                this.Manager = mgr;
                this.Buff = buff;
                this.ShowMessage = showMessage;
            }

            public event Action<Shield> OnEmpty;

            public EShieldType Type { get; private set; }

            public int MaxAbsorb { get; private set; }

            public int MaxCount { get; private set; }

            public double AbsorbPercent { get; private set; }

            public int LeftAbsorb { get; private set; }

            public int LeftCount { get; private set; }

            public bool Empty
            {
                get
                {
                    // A shield is spent when either budget reaches exactly 0; negative budgets
                    // never change, so they never empty it.
                    return ((this.LeftAbsorb == 0) || (this.LeftCount == 0));
                }
            }

            public EShowMessage ShowMessage { get; private set; }

            public DamageShield Manager { get; private set; }

            public IBuffWrapper Buff { get; private set; }

            public int Absorb(int damage)
            {
                if (this.Empty)
                {
                    return damage;
                }
                // The share is truncated to int; damage 100 at 0.5 with LeftAbsorb 30 and
                // LeftCount 2 gives 50, capped to 30, so LeftAbsorb becomes 0, LeftCount 1, 70 is
                // returned and OnEmpty fires.
                int absorbed = (int)(damage * this.AbsorbPercent);
                if (this.LeftAbsorb > 0)
                {
                    if (this.LeftAbsorb > absorbed)
                    {
                        this.LeftAbsorb -= absorbed;
                    }
                    else
                    {
                        absorbed = this.LeftAbsorb;
                        this.LeftAbsorb = 0;
                    }
                }
                // Each hit uses one count even when the absorb budget ran out on it.
                if (this.LeftCount > 0)
                {
                    this.LeftCount--;
                }
                int left = damage - absorbed;
                CLogProcessor.Instance().LOG_DBG("DamageShield, MaxAbsort {0}, MaxCount {1}, AbsortPercent {2}, Damage {3}, LeftAbsort {4}, LeftCount {5}, Absort {6}, Left {7}", new object[] { this.MaxAbsorb, this.MaxCount, this.AbsorbPercent, damage, this.LeftAbsorb, this.LeftCount, absorbed, left });
                if (this.Empty && (this.OnEmpty != null))
                {
                    this.OnEmpty(this);
                }
                return left;
            }
        }
    }
}

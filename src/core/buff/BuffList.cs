/*
 * Keeps every buff active on one unit, indexed by buff ID and by buff type, with one wrapper per
 * type in the type map. Both AddBuff overloads call _AddBuff first, which either refreshes an
 * existing buff with the same ID, rejects the buff, or allows a new wrapper; the client overload
 * builds that wrapper from a Buff definition, the server overload from a BuffInfo. The maps are
 * filled by the wrapper's starting callback and emptied by its stopped callback, so Start and Stop
 * on a wrapper drive all bookkeeping. Type immunity, shield counts reported by the DamageShield
 * component, and the owner's death can each stop buffs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using core.unit;
using core.script.function;
using GameCore;
using OBBENOR;

namespace core.buff
{
    /// <summary>
    /// 挂在Unit上所有Buff的容器
    /// </summary>
    public class BuffList : System.Collections.Generic.IEnumerable<IBuffWrapper>, IUnitComponent
    {
        /// <summary>
        /// buff列表
        /// </summary>
        Dictionary<ushort, IBuffWrapper> buffs = null;

        /// <summary>
        /// buff类型 -- buff影射表
        /// </summary>
        Dictionary<uint, IBuffWrapper> buffTypeMap = null;

        /// <summary>
        /// Reference count per buff type. A type is immune while its key is present, and
        /// RemoveImmuneBuffType deletes the key only when the count falls back to zero.
        /// </summary>
        Dictionary<uint, uint> immuneBuffType = null;

        /// <summary>
        /// Number of live DamageShield shields attributed to each buff wrapper. When a wrapper's
        /// count drops to zero, ds_OnRemovedShield stops that wrapper.
        /// </summary>
        Dictionary<IBuffWrapper, uint/*count*/> shieldCount = new Dictionary<IBuffWrapper,uint>();

        /// <summary>
        /// Buff开始
        /// </summary>
        public event Action<IBuffWrapper> OnBuffStarting;

        /// <summary>
        /// Buff结束
        /// </summary>
        public event Action<IBuffWrapper> OnBuffStopped;

        /// <summary>
        /// Buff开始
        /// </summary>
        public event Action<IBuffWrapper> OnBuffStarted;

        /// <summary>
        /// Raised by OnBuffBeAttacked, on the list of the unit receiving a damage-over-time tick.
        /// </summary>
        public event Action<BuffDOTMessage> OnBeDOT;
        /// <summary>
        /// Raised by OnBuffAttack on this list and then on each list up the owner chain, with the
        /// same message.
        /// </summary>
        public event Action<BuffDOTMessage> OnDOT;
        /// <summary>
        /// Raised by OnBuffAttack with the message wrapper's owner when that unit's attributes
        /// report it dead.
        /// </summary>
        public event Action<CUnit> OnKill;

        public BuffList() { }

        #region IEnumerable 成员
        /// <summary>
        /// The non-generic enumerator forwards to the generic iterator, so both enumerations see
        /// the same values.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region IUnitComponent 成员

        public CUnit Owner
        {
            get;
            private set;
        }

        public EUnitComponentType Type
        {
            get { return EUnitComponentType.BuffList; }
        }

        /// <summary>
        /// Only stores the owner. Event subscriptions are made later in PostInit, after the unit's
        /// other components such as DamageShield can be looked up.
        /// </summary>
        public bool Init(CUnit unit)
        {
            Owner = unit;

            return true;
        }

        /// <summary>
        /// Buffs are stopped first, so their stop callbacks still run with Owner set. After that,
        /// the handlers attached in PostInit are detached.
        /// </summary>
        public void UnInit()
        {
            Clear();

            DamageShield ds = this.Owner.GetComponent(EUnitComponentType.DamageShield) as DamageShield;
            if (ds != null)
            {
                ds.OnAddedShield -= new Action<DamageShield.Shield>(ds_OnAddedShield);
                ds.OnRemovedShield -= new Action<DamageShield.Shield>(ds_OnRemovedShield);
            }

            this.Owner.OnDied -= this.Owner_OnDied;
        }

        /// <summary>
        /// 专门用于客户端
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="addByUnitID"></param>
        /// <param name="source"></param>
        /// <param name="sourceID"></param>
        /// <returns></returns>
        public IBuffWrapper AddBuff(ushort id, ushort level, uint addByUnitID, EBuffSource source, uint sourceID)
        {
            // In the client path the definition is looked up before _AddBuff, because the wrapper
            // is created up front and its Duration is what _AddBuff compares against a same-type
            // buff.
            Buff buff = this.Owner.Core.BuffManager.GetBuff(id);
            if (buff == null)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Buff {0} not found", id);
                return null;
            }

            BuffWrapper bw = new BuffWrapper(buff, level, addByUnitID, source, sourceID, this);
            bool isNewBuff = false;
            // When the ID is already present, the refreshed existing wrapper is returned and bw is
            // discarded. A null result means an unknown ID, an immune type, or a same-type buff
            // with more time left.
            IBuffWrapper result = this._AddBuff(id, level, bw.Duration, out isNewBuff);
            if (isNewBuff)
            {
                result = bw;
                // The handlers must be attached before Start, because bw_OnBuffStarting is what
                // inserts the wrapper into both maps.
                result.OnBuffStarting += bw_OnBuffStarting;
                result.OnBuffStarted += bw_OnBuffStart;
                result.OnBuffStopped += bw_OnBuffStop;
                result.Start();
            }

            return result;
        }

        /// <summary>
        /// 专门用于服务器
        /// </summary>
        /// <param name="buffInfo"></param>
        /// <returns></returns>
        public IBuffWrapper AddBuff(BuffInfo buffInfo)
        {
            bool isNewBuff = false;
            // In the server path the duration comes from the BuffInfo. The definition is only
            // checked once _AddBuff has decided that the buff is new.
            IBuffWrapper result = this._AddBuff(buffInfo.m_wBuffID, buffInfo.m_wBuffLevel, buffInfo.m_dwDuration, out isNewBuff);
            if (isNewBuff)
            {
                Buff buff = this.Owner.Core.BuffManager.GetBuff(buffInfo.m_wBuffID);
                if (buff == null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("Buff {0} not found", buffInfo.m_wBuffID);
                    return null;
                }

                result = new ServerBuffWrapper(buffInfo, this);

                result.OnBuffStarting += bw_OnBuffStarting;
                result.OnBuffStarted += bw_OnBuffStart;
                result.OnBuffStopped += bw_OnBuffStop;
                result.Start();
            }

            return result;
        }

        /// <summary>
        /// Returns the existing same-ID wrapper with isNewBuff false after refreshing it. Returns
        /// null for an unknown ID, an immune type, or a same-type buff whose LeftTime exceeds
        /// duration. Otherwise it stops any same-type buff and sets isNewBuff, and the caller
        /// replaces the returned value with its new wrapper. Example: a running same-type buff has
        /// LeftTime 5000; an incoming duration of 3000 gives null, while 5000 or more replaces it.
        /// </summary>
        private IBuffWrapper _AddBuff(ushort id, ushort level, uint duration, out bool isNewBuff)
        {
            isNewBuff = false;
            IBuffWrapper result = null;

            // 检查是否存在同ID的buff
            if (buffs == null)
            {
                // Both maps are created together, so any later code that finds buffs non-null also
                // relies on buffTypeMap being non-null.
                buffs = new Dictionary<ushort, IBuffWrapper>();
                buffTypeMap = new Dictionary<uint, IBuffWrapper>();
            }

            if (buffs.TryGetValue(id, out result))
            {
                // The level is only ever raised. Adding level 2 on top of a running level 3 keeps
                // level 3, but Reset still receives (3, 2), the previous level and the requested
                // one.
                ushort lastLevel = result.Level;
                if (level > result.Level)
                    result.Level = level;

                result.Reset(lastLevel, level);
            }
            else
            {
                Buff buff = this.Owner.Core.BuffManager.GetBuff(id);
                if (buff == null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("Buff {0} not found", id);
                    return null;
                }

                // Immunity is only checked on this new-ID branch; refreshing a buff whose ID is
                // already present skips the check.
                if (this.IsBuffTypeImmunized(buff.Type))
                {
                    BuffImmunizeMessage msg = new BuffImmunizeMessage(buff, Owner);
                    Owner.Core.MessageDispatcher.PostMessage(msg);

                    OBBENOR.CLogProcessor.Instance().LOG_DBG("Immune buff type {0}", buff.Type);

                    return null;
                }

                // 不存在的情况下，根据类型映射表，检查是否存在同类型的buff
                if (buffTypeMap.TryGetValue(buff.Type, out result))
                {
                    // 如果输入的buff时间长于当前存在的buff，进行替换；如果短于当前存在的buff，则什么都不做
                    if (result.LeftTime > duration)
                    {
                        return null;
                    }
                    else
                    {
                        // The old same-type wrapper is stopped so that its type key is released.
                        // The new wrapper's starting callback uses Dictionary.Add, which throws if
                        // the key is still present.
                        result.Stop();
                    }
                }

                isNewBuff = true;
            }

            return result;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate ID or type, so this depends on _AddBuff having
        /// rejected or stopped any conflicting buff first.
        /// </summary>
        void bw_OnBuffStarting(IBuffWrapper bw)
        {
            buffs.Add(bw.Buff.ID, bw);
            buffTypeMap.Add(bw.Buff.Type, bw);

            OBBENOR.CLogProcessor.Instance().LOG_DBG("Add buff {0}, level {1}", bw.Buff.ID, bw.Level);

            if (this.OnBuffStarting != null)
                this.OnBuffStarting(bw);
        }

        /// <summary>
        /// Adds are counted, so two calls for the same type need two RemoveImmuneBuffType calls to
        /// lift immunity. Any running buff of that type is stopped immediately.
        /// </summary>
        public void AddImmuneBuffType(uint type)
        {
            if (immuneBuffType == null)
                immuneBuffType = new Dictionary<uint, uint>();

            uint count;
            if (immuneBuffType.TryGetValue(type, out count))
            {
                count++;
                immuneBuffType[type] = count;
            }
            else
                immuneBuffType.Add(type, 1);

            this.RemoveBuffType(type);
        }

        /// <summary>
        /// A type that was never added, or is already removed, is ignored.
        /// </summary>
        public void RemoveImmuneBuffType(uint type)
        {
            uint count;
            if (immuneBuffType != null && immuneBuffType.TryGetValue(type, out count))
            {
                count--;
                if (count == 0)
                    immuneBuffType.Remove(type);
                else
                    immuneBuffType[type] = count;
            }
        }

        public bool IsBuffTypeImmunized(uint type)
        {
            if (immuneBuffType != null && immuneBuffType.ContainsKey(type))
                return true;

            return false;
        }

        /// <summary>
        /// Both maps are cleared before listeners and the dispatcher hear of the stop, so a handler
        /// that looks up this buff no longer finds it.
        /// </summary>
        void bw_OnBuffStop(IBuffWrapper bw)
        {
            buffs.Remove(bw.Buff.ID);
            buffTypeMap.Remove(bw.Buff.Type);

            OBBENOR.CLogProcessor.Instance().LOG_DBG("Remove buff {0}, level {1}", bw.Buff.ID, bw.Level);

            if (this.OnBuffStopped != null)
                this.OnBuffStopped(bw);

            BuffStopMessage msg = new BuffStopMessage(bw);
            this.Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        void bw_OnBuffStart(IBuffWrapper bw)
        {
            if (this.OnBuffStarted != null)
                this.OnBuffStarted(bw);

            BuffStartMessage msg = new BuffStartMessage(bw);
            this.Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        /// <summary>
        /// 根据buff ID移除buff
        /// </summary>
        public bool RemoveBuffID(ushort id)
        {
            IBuffWrapper result;
            if (buffs != null && buffs.TryGetValue(id, out result))
            {
                // The wrapper leaves the maps through its stop callback, not here.
                result.Stop();
                return true;
            }

            OBBENOR.CLogProcessor.Instance().LOG_DBG("Buff {0} not found", id);

            return false;
        }

        /// <summary>
        /// 根据buff类型移除buff
        /// </summary>
        public bool RemoveBuffType(uint type)
        {
            IBuffWrapper result;
            if (buffTypeMap != null && buffTypeMap.TryGetValue(type, out result))
            {
                result.Stop();
                return true;
            }

            OBBENOR.CLogProcessor.Instance().LOG_DBG("Buff type {0} not found", type);

            return false;
        }

        /// <summary>
        /// 移除buff
        /// </summary>
        public bool RemoveBuff(IBuffWrapper bw)
        {
            // Returns true whenever the maps exist and bw is non-null, even if bw was never in
            // this list. A wrapper that is not running is removed directly, with no OnBuffStopped
            // event and no BuffStopMessage.
            if (buffs != null && bw != null)
            {
                if (bw.IsRunning)
                {
                    bw.Stop();
                }
                else
                {
                    buffs.Remove(bw.Buff.ID);
                    buffTypeMap.Remove(bw.Buff.Type);

                    OBBENOR.CLogProcessor.Instance().LOG_DBG("Remove buff {0}, level {1}", bw.Buff.ID, bw.Level);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 根据buff id查找buff
        /// </summary>
        public IBuffWrapper FindBuffByID(ushort id)
        {
            IBuffWrapper result = null;
            if (buffs != null)
                buffs.TryGetValue(id, out result);

            return result;
        }

        public IBuffWrapper FindBuffByType(uint type)
        {
            IBuffWrapper result = null;
            if (buffTypeMap != null)
                buffTypeMap.TryGetValue(type, out result);

            return result;
        }

        #endregion

        public void PostInit()
        {
            // Subscriptions are made here rather than in Init so that the DamageShield component
            // can be found.
            this.Owner.OnDied += new DiedHandler(Owner_OnDied);
            DamageShield ds = this.Owner.GetComponent(EUnitComponentType.DamageShield) as DamageShield;
            if (ds != null)
            {
                ds.OnAddedShield += new Action<DamageShield.Shield>(ds_OnAddedShield);
                ds.OnRemovedShield += new Action<DamageShield.Shield>(ds_OnRemovedShield);
            }
        }

        /// <summary>
        /// Shields whose buff was never counted are ignored. Example: a buff that added two shields
        /// has count 2; the first removal leaves 1, and the second leaves 0 and stops the buff.
        /// </summary>
        void ds_OnRemovedShield(DamageShield.Shield obj)
        {
            uint count = 0;
            if (shieldCount.TryGetValue(obj.Buff, out count))
            {
                shieldCount[obj.Buff]--;
                if (shieldCount[obj.Buff] == 0)
                    obj.Buff.Stop();
            }
        }

        void ds_OnAddedShield(DamageShield.Shield obj)
        {
            uint count = 0;
            if (shieldCount.TryGetValue(obj.Buff, out count))
            {
                shieldCount[obj.Buff]++;
            }
            else
                shieldCount[obj.Buff] = 1;
        }

        /// <summary>
        /// On death every buff is stopped through Clear, each one raising its normal stop events.
        /// </summary>
        void Owner_OnDied(CUnit unit)
        {
            this.Clear();
        }

        #region IEnumerable<IBuffWrapper> 成员

        /// <summary>
        /// This yields directly from buffs.Values. Stopping a buff during the loop removes it from
        /// the dictionary, which invalidates the enumeration.
        /// </summary>
        public IEnumerator<IBuffWrapper> GetEnumerator()
        {
            if (this.buffs == null)
                yield break;

            foreach (IBuffWrapper buff in this.buffs.Values)
                yield return buff;
        }

        #endregion

        /// <summary>
        /// The message is passed to this list and then up the Owner.Owner chain with depth
        /// increased by one. Lists at depths 0 through 5 handle it, which is at most six lists, and
        /// depth 6 returns at once.
        /// </summary>
        public void OnBuffAttack(BuffDOTMessage msg, int depth = 0)
        {
            // 以防相互buff互相通知死循环
            if (depth > 5)
                return;

            if (this.OnDOT != null)
                this.OnDOT(msg);

            // The death check looks at the unit owning the damaging wrapper, read from the message
            // rather than from this list's Owner.
            IAttributes attri = msg.BuffWrapper.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attri != null)
            {
                if (attri.IsDead)
                {
                    if (this.OnKill != null)
                        this.OnKill(msg.BuffWrapper.Owner);
                }
            }

            // Owner.Owner is the owner of this list's unit; a null value ends the chain.
            CUnit owner = this.Owner.Owner;
            if (owner != null)
            {
                BuffList bls = owner.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (bls != null)
                    bls.OnBuffAttack(msg, depth + 1);
            }
        }

        public void OnBuffBeAttacked(BuffDOTMessage msg)
        {
            if (this.OnBeDOT != null)
                this.OnBeDOT(msg);
        }

        public void Clear()
        {
            // Each pass stops the first remaining wrapper and relies on its stop callback to
            // remove it from buffs; the loop only ends once that removal has happened.
            while (buffs != null && buffs.Values.Count > 0)
            {
                IBuffWrapper bw = buffs.Values.First();
                bw.Stop();
            }
        }
    }
}

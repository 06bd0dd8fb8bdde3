/*
 * Tallies damage for one unit. In PostInit it subscribes to the hit events of the unit's
 * LearnedSkill component and the DOT events of its BuffList, and UnInit detaches the same
 * handlers. Outgoing hits and DOTs add to TotalDamageOutput. Incoming ones add to TotalDamageTaken
 * and pass the source unit to _SetAttacker, which updates the attacker unit IDs and the account
 * IDs of their top owners. Only positive damage counts.
 */
using core.unit;
using core.buff;
using GameCore;

namespace core.skill {
    /// <summary>
    /// 对战斗单位的伤害计算器，用于统计伤害、记录攻击者等功能。
    /// 
    /// 目前的功能：
    /// 1. 记录单位正常施放的技能造成的伤害总和，表示为: DamageOutput
    /// 2. 记录单位接受其他单位的正常技能造成的总伤害，表示为: DamageTaken
    /// 3. 记录上述伤害中，第一次攻击此单位的CUnit. 表示为: FirstAttackerID
    /// 4. 记录上述伤害中，最后一次攻击此单位的CUnit，表示为: LastAttackerID
    /// 
    /// 如果要记录某种类型的DOT，需要在相应的类型的CBuff中添加相关的属性访问接口。
    /// </summary>
    public class DamageRecorder : IUnitComponent {
        public DamageRecorder() {
        }

        public EUnitComponentType Type {
            get { return EUnitComponentType.DamageRecorder; }
        }

        public CUnit Owner { get; private set; }

        public uint FirstAttackerID { get; private set; }
        public uint LastAttackerID { get; private set; }

        public ulong FirstAttackerAccountID { get; private set; }
        public ulong LastAttackerAccountID { get; set; }

        public uint TotalDamageTaken { get; private set; }
        public uint TotalDamageOutput { get; private set; }

        public CUnit FirstAttacker {
            get {
                return Owner.Core.UnitFactory.GetUnit(FirstAttackerID);
            }
        }

        public CUnit LastAttacker {
            get {
                return Owner.Core.UnitFactory.GetUnit(LastAttackerID);
            }
        }

        /// <summary>
        /// Resets every counter, and reports failure only when no unit was given.
        /// </summary>
        public bool Init(CUnit unit) {
            Owner = unit;
            FirstAttackerID = 0;
            LastAttackerID = 0;
            FirstAttackerAccountID = 0;
            LastAttackerAccountID = 0;
            TotalDamageTaken = 0;
            TotalDamageOutput = 0;

            return Owner != null;
        }

        /// <summary>
        /// The LearnedSkill and BuffList components must already exist by now; if either is
        /// missing, its events are simply not tracked. UnInit looks both up again by type to
        /// detach.
        /// </summary>
        public void PostInit() {
            ILearnedSkill ls = Owner.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null) {
                ls.OnBeHit += ls_OnBeHit;
                ls.OnHit += ls_OnHit;
            }
            BuffList bl = Owner.GetComponent(EUnitComponentType.BuffList) as BuffList;
            if (bl != null) {
                bl.OnBeDOT += bl_OnBeDOT;
                bl.OnDOT += bl_OnDOT;
            }
        }

        private void bl_OnBeDOT(BuffDOTMessage obj) {
            if (obj.Damage > 0) {
                TotalDamageTaken += (uint)obj.Damage;
                // For a DOT, the attacker recorded is the unit that added the buff.
                _SetAttacker(obj.BuffWrapper.AddByUnitID);
            }
        }

        private void ls_OnBeHit(SkillHitMessage obj) {
            if (obj.Damage > 0) {
                TotalDamageTaken += (uint)obj.Damage;
                _SetAttacker(obj.Caster.UnitID);
            }
        }

        private void bl_OnDOT(BuffDOTMessage obj) {
            if (obj.Damage > 0) {
                TotalDamageOutput += (uint)obj.Damage;
            }
        }

        private void ls_OnHit(SkillHitMessage obj) {
            if (obj.Damage > 0) {
                TotalDamageOutput += (uint)obj.Damage;
            }
        }

        public void UnInit() {
            ILearnedSkill ls = Owner.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null) {
                ls.OnHit -= ls_OnHit;
                ls.OnBeHit -= ls_OnBeHit;
            }
            BuffList bl = Owner.GetComponent(EUnitComponentType.BuffList) as BuffList;
            if (bl != null) {
                bl.OnDOT -= bl_OnDOT;
                bl.OnBeDOT -= bl_OnBeDOT;
            }
        }

        /// <summary>
        /// 0 marks FirstAttackerID and FirstAttackerAccountID as unset, so the first attacker
        /// sticks while the last one is overwritten every time. If the attacker unit can no longer
        /// be found, the unit IDs still update but the account IDs keep their previous values.
        /// </summary>
        private void _SetAttacker(uint attackerID) {
            LastAttackerID = attackerID;
            if (FirstAttackerID == 0) {
                FirstAttackerID = attackerID;
            }

            CUnit attacker = Owner.Core.UnitFactory.GetUnit(attackerID);
            if (attacker != null) {
                // Follows Owner links at most five steps up and uses the account of the unit it
                // reaches. Example: a unit whose Owner has no Owner stops after one step and takes
                // that owner's AccountID.
                for (int i = 0; i < 5; ++i) {
                    if (attacker.Owner == null)
                        break;
                    attacker = attacker.Owner;
                }
                LastAttackerAccountID = attacker.AccountID;
                if (FirstAttackerAccountID == 0) {
                    FirstAttackerAccountID = LastAttackerAccountID;
                }
            }
        }

        public enum EDamageRecorderType {
            Skill,
            Buff,
            Other,
        }
    }
}

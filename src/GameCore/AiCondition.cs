/*
 * Defines the named AI conditions that NPC behaviour rows test before running their effects. Each
 * condition is first filled by Param, which splits its bracket text on ';' and hands the pieces to
 * the subclass's _Param to parse and store. Check then tests the stored arguments against one unit
 * and can run any number of times. A registered instance acts as a prototype: Create returns a
 * fresh, unparsed object of the same kind, so each configured use keeps its own arguments. Several
 * checks read the unit's NPC controller, while the kill-count, reach and role-count checks read
 * shared scene state through the core singleton and ignore the unit.
 */
using core;
using core.skill;
using core.unit;
using core.message;
using OBBENOR;
using core.buff;
using core.process;
using System.Collections.Generic;
using System;
using System.Globalization;

namespace GameCore
{
    /// <summary>
    /// Base contract: GetName gives the registry key, Create a blank object of the same kind, Param
    /// and _Param the parsed arguments, and Check the true or false test, which reads the fields
    /// that _Param set.
    /// </summary>
    public abstract class CAiCondition
    {
        public bool Param(string strParam)
        {
            // Only the whole string is trimmed, not each piece, so ' a ; b ' gives 'a ' and ' b'.
            // An empty string still splits into one empty argument, so _Param never receives a
            // zero-length array.
            string[] oVecArg = strParam.Trim().Split(';');
            return _Param(oVecArg);
        }
        public abstract string GetName();
        public abstract CAiCondition Create();
        public abstract bool Check(CUnit pUnit);
        /// <summary>
        /// Overrides return false when the argument count is wrong; those that use Parse rather
        /// than TryParse throw on non-numeric text instead of returning false.
        /// </summary>
        protected abstract bool _Param(string[] oVecArg);
    }
    public class CAiBranch : CAiCondition
    {
        /// <summary>
        /// Branch name kept exactly as written; null until _Param runs.
        /// </summary>
        string m_strBranch = null;
        public CAiBranch()
        {
        }
        public override string GetName()
        {
            return "Branch";
        }
        public override CAiCondition Create()
        {
            return new CAiBranch();
        }
        public override bool Check(CUnit pUnit)
        {
            // A unit with no AI manager, no NPC controller, or an AI type other than EAT_NPC fails
            // the check instead of being dereferenced. The same guard opens every condition here
            // that calls the NPC controller.
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null
                                        || pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }
            return pUnit.UnitAiMgr.NpcAiCtrl.HasBranch(m_strBranch);
        }
        protected override bool _Param(string[] oVecArg)
        {
            // Exactly one argument is required; with no brackets the name is the empty string,
            // which still counts as one argument.
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_strBranch = oVecArg[0];
            return true;
        }
    }
    public class CAiRandCheck : CAiCondition
    {
        /// <summary>
        /// Rate passed unchanged to the controller's RandCheck, where its scale is decided.
        /// </summary>
        int m_nRandRate;
        public CAiRandCheck()
        {
        }
        public override string GetName()
        {
            return "RandCheck";
        }
        public override CAiCondition Create()
        {
            return new CAiRandCheck();
        }
        public override bool Check(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null
                                        || pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }
            return pUnit.UnitAiMgr.NpcAiCtrl.RandCheck(m_nRandRate);
        }
        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            // int.Parse throws on non-numeric text rather than making _Param return false.
            m_nRandRate = int.Parse(oVecArg[0]);
            return true;
        }
    }
    public class CAiHpCheck : CAiCondition
    {
        /// <summary>
        /// Arguments are 'self-or-target;greater-or-less;rate'. After lower-casing, only the first
        /// letter of each text argument is used: 's' selects self and any other letter the target,
        /// while 'g' selects greater and any other letter less.
        /// </summary>
        string m_strSelfOrTarget;
        string m_strGreaterOrLess;
        float m_fHpRate = 0;
        public CAiHpCheck()
        {
        }
        public override string GetName()
        {
            return "HpCheck";
        }
        public override CAiCondition Create()
        {
            return new CAiHpCheck();
        }
        public override bool Check(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null
                                        || pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }
            // Example: 'Self;LESS;0.3' becomes HpCheck(true, false, 0.3f).
            return pUnit.UnitAiMgr.NpcAiCtrl.HpCheck(m_strSelfOrTarget[0] == 's', m_strGreaterOrLess[0] == 'g', m_fHpRate);
        }
        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 3)
            {
                return false;
            }
            m_strSelfOrTarget = oVecArg[0].ToLower();
            m_strGreaterOrLess = oVecArg[1].ToLower();
            // InvariantCulture always expects '.' as the decimal point, whatever the machine
            // locale is.
            m_fHpRate = float.Parse(oVecArg[2], CultureInfo.InvariantCulture);
            return true;
        }
    }
    public class CAiDistanceCheck : CAiCondition
    {
        /// <summary>
        /// Arguments are 'greater-or-less;distance'; as in CAiHpCheck, only a leading 'g' selects
        /// greater.
        /// </summary>
        string m_strGreaterOrLess;
        float m_fDisrance = 0;
        public CAiDistanceCheck()
        {
        }
        public override string GetName()
        {
            return "DistanceCheck";
        }
        public override CAiCondition Create()
        {
            return new CAiDistanceCheck();
        }
        public override bool Check(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null
                                        || pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }
            // Example: 'G;8.5' becomes DistanceCheck(true, 8.5f).
            return pUnit.UnitAiMgr.NpcAiCtrl.DistanceCheck(m_strGreaterOrLess[0] == 'g', m_fDisrance);
        }
        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 2)
            {
                return false;
            }
            m_strGreaterOrLess = oVecArg[0].ToLower();
            m_fDisrance = float.Parse(oVecArg[1], CultureInfo.InvariantCulture);
            return true;
        }
    }
    /// <summary>
    /// Always passes and accepts any arguments.
    /// </summary>
    public class CAiTrueCondition : CAiCondition
    {
        public CAiTrueCondition()
        {
        }
        public override string GetName()
        {
            // The empty name files this condition under the empty key in CAiConditionMgr, so a
            // blank condition piece in the AI table resolves to it.
            return string.Empty;
        }
        public override CAiCondition Create()
        {
            return new CAiTrueCondition();
        }
        public override bool Check(CUnit pUnit)
        {
            return true;
        }
        protected override bool _Param(string[] oVecArg)
        {
            return true;
        }
    }

    public class CAiUnitDeadCondition : CAiCondition
    {
        public CAiUnitDeadCondition()
        { }

        public override string GetName()
        {
            return "UnitDead";
        }

        public override CAiCondition Create()
        {
            return new CAiUnitDeadCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            // True when HP is zero or below; no arguments are read.
            IAttributes pAttribute = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (pAttribute[EAttribute.ATTR_HP] <= 0)
            {
                return true;
            }
            return false;
        }

        protected override bool _Param(string[] oVecArg)
        {
            return true;
        }
    }

    public class CAiUnitPosDistanceCondition : CAiCondition
    {
        /// <summary>  /// 可用 判断距离 如果小于则返回真 /// </summary>
        float threshold = 0.0f;

        /// <summary>  /// 与此点距离 </summary>
        float x = 0;
        float z = 0;

        public CAiUnitPosDistanceCondition()
        { }

        public override string GetName()
        {
            return "UnitPosDistance";
        }

        public override CAiCondition Create()
        {
            return new CAiUnitPosDistanceCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            // Only the unit's X and Z are compared, so height plays no part. The comparison is
            // strict: a distance exactly equal to the threshold gives false.
            return CGeometry2D.Distance(pUnit.Position.Coordinate.m_fX, pUnit.Position.Coordinate.m_fZ, x, z) < threshold;
        }

        protected override bool _Param(string[] oVecArg)
        {
            // Arguments are read in the order x, then z, then the threshold.
            if (oVecArg.Length != 3)
            {
                return false;
            }
            x = float.Parse(oVecArg[0], CultureInfo.InvariantCulture);
            z = float.Parse(oVecArg[1], CultureInfo.InvariantCulture);
            threshold = float.Parse(oVecArg[2], CultureInfo.InvariantCulture);
            return true;
        }
    }

    public class CAiBuffCheckCondition : CAiCondition
    {
        /// <summary>
        /// Both values are read with UInt16.Parse, so they must lie in 0..65535.
        /// </summary>
        UInt16 buffID;
        UInt16 buffLevel;
        public CAiBuffCheckCondition()
        { }

        public override string GetName()
        {
            return "BuffCheck";
        }

        public override CAiCondition Create()
        {
            return new CAiBuffCheckCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            BuffList pBuffList = pUnit.GetComponent(EUnitComponentType.BuffList) as BuffList;
            // False if the unit has no buff with this ID. A found buff passes only when its level
            // equals the configured level exactly, so a higher level also fails.
            IBuffWrapper pBuff = pBuffList.FindBuffByID(buffID);
            if (pBuff == null)
            {
                return false;
            }
            if (pBuff.Level == buffLevel)
                return true;
            return false;
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 2)
            {
                return false;
            }
            buffID = UInt16.Parse(oVecArg[0]);
            buffLevel = UInt16.Parse(oVecArg[1]);
            return true;
        }
    }

    public class CAiUnitPlayerDistanceCondition : CAiCondition
    {
        /// <summary>  /// 可用 判断距离 如果小于则返回真 /// </summary>
        float threshold = 0.0f;

        public CAiUnitPlayerDistanceCondition()
        { }

        public override string GetName()
        {
            return "UnitPlayerDistance";
        }

        public override CAiCondition Create()
        {
            return new CAiUnitPlayerDistanceCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            // The distance is measured to the account's current hero. A missing account or hero
            // gives false, and, as in CAiUnitPosDistanceCondition, the comparison is strict.
            if (pUnit == null)
                return false;
            if (pUnit.Core.Account == null)
                return false;
            if (pUnit.Core.Account.CurHero == null)
                return false;
            return CGeometry2D.Distance(pUnit.Position.Coordinate, pUnit.Core.Account.CurHero.Position.Coordinate) < threshold;
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            threshold = float.Parse(oVecArg[0], CultureInfo.InvariantCulture);
            return true;
        }
    }

    /// <summary>
    /// 关卡杀死敌人数量检测
    /// </summary>
    public class CAiKilledEnemyCountCondition : CAiCondition
    {
        /// <summary>
        /// Set by the argument count: one argument is a threshold over all NPCs, while two are an
        /// npcTID followed by the threshold.
        /// </summary>
        bool countAllNpc;
        UInt32 npcTID;
        UInt32 countThreshold;
        public CAiKilledEnemyCountCondition()
        { }

        public override string GetName()
        {
            return "KilledEnemyCount";
        }

        public override CAiCondition Create()
        {
            return new CAiKilledEnemyCountCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            // The unit is not consulted; the count comes from the current scene through the core
            // singleton. A threshold of 0 always passes, because an unsigned count is never below
            // it.
            UInt32 killedCount = 0;
            if (countAllNpc)
            {
                // Passes true to GetKilledNpcCount. CAiKilledByAnyNpcCountCondition is identical
                // except that it passes false. Example: '5' passes once the count reaches 5, and
                // '2001;3' needs a count of 3 for npcTID 2001.
                killedCount = CSingletonCore.Instance().Core.Scene.GetKilledNpcCount(true);
            }
            else
            {
                killedCount = CSingletonCore.Instance().Core.Scene.GetKilledNpcCount(npcTID, true);
            }
            return killedCount >= countThreshold;
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length == 1)
            {
                countAllNpc = true;
                countThreshold = UInt32.Parse(oVecArg[0]);
                return true;
            }
            else if (oVecArg.Length == 2)
            {
                countAllNpc = false;
                npcTID = UInt32.Parse(oVecArg[0]);
                countThreshold = UInt32.Parse(oVecArg[1]);
                return true;
            }
            return false;
        }
    }

    public class CAiKilledByAnyNpcCountCondition : CAiCondition
    {
        /// <summary>
        /// Takes the same argument forms as CAiKilledEnemyCountCondition.
        /// </summary>
        bool countAllNpc;
        UInt32 npcTID;
        UInt32 countThreshold;
        public CAiKilledByAnyNpcCountCondition()
        { }

        public override string GetName()
        {
            return "KilledByAnyNpcCount";
        }

        public override CAiCondition Create()
        {
            return new CAiKilledByAnyNpcCountCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            UInt32 killedCount = 0;
            if (countAllNpc)
            {
                // The false flag here is the only difference from
                // CAiKilledEnemyCountCondition.Check.
                killedCount = CSingletonCore.Instance().Core.Scene.GetKilledNpcCount(false);
            }
            else
            {
                killedCount = CSingletonCore.Instance().Core.Scene.GetKilledNpcCount(npcTID, false);
            }
            return killedCount >= countThreshold;
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length == 1)
            {
                countAllNpc = true;
                countThreshold = UInt32.Parse(oVecArg[0]);
                return true;
            }
            else if (oVecArg.Length == 2)
            {
                countAllNpc = false;
                npcTID = UInt32.Parse(oVecArg[0]);
                countThreshold = UInt32.Parse(oVecArg[1]);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 目标正在吟唱（打断技能专用）
    /// </summary>
    public class CAiIsTargetSingCondition : CAiCondition
    {
        public CAiIsTargetSingCondition()
        { }

        public override string GetName()
        {
            return "IsTargetSing";
        }

        public override CAiCondition Create()
        {
            return new CAiIsTargetSingCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            // Walks from the unit's AI target ID to that unit's cast process; any missing link
            // gives false.
            if (pUnit.UnitAiMgr == null)
                return false;
            UInt32 target = pUnit.UnitAiMgr.GetAiTarget();
            // A target ID of 0 means the unit has no target.
            if (target == 0)
                return false;
            CUnit targetUnit = pUnit.Core.Scene.GetUnit(target);
            if (targetUnit == null || targetUnit.UnitAiMgr == null)
                return false;
            CastSkillProcess targetSkillProcess = targetUnit.UnitAiMgr.SkillProcess;
            if (targetSkillProcess == null)
                return false;
            // Any remaining cast time makes the condition true, whatever its size.
            return targetSkillProcess.CastTimeLeft != 0;
        }

        protected override bool _Param(string[] oVecArg)
        {
            return true;
        }
    }

    /// <summary>
    /// 目标已被角色杀死
    /// </summary>
    public class CAiUnitKilledByPlayerCondition : CAiCondition
    {
        public CAiUnitKilledByPlayerCondition()
        { }

        public override string GetName()
        {
            return "UnitKilledByPlayer";
        }

        public override CAiCondition Create()
        {
            return new CAiUnitKilledByPlayerCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            IAttributes pAttribute = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // The scene is asked about the kill only for a unit already at zero HP or below; a
            // living unit gives false.
            if (pAttribute[EAttribute.ATTR_HP] <= 0)
            {
                return CSingletonCore.Instance().Core.Scene.IsUnitKilledByPlayer(pUnit.UnitID);
            }
            return false;
        }

        protected override bool _Param(string[] oVecArg)
        {
            return true;
        }
    }

    public class CAiReachPointCountCondition : CAiCondition
    {
        /// <summary>
        /// m_RoleID and m_Count come from the arguments 'roleID;count'.
        /// </summary>
        UInt32 m_RoleID;
        UInt32 m_Count;
        /// <summary>
        /// 到达某触发区的角色
        /// </summary>
        public CAiReachPointCountCondition()
        { }

        public override string GetName()
        {
            return "ReachPointCount";
        }

        public override CAiCondition Create()
        {
            return new CAiReachPointCountCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            if (CSingletonCore.Instance().Core.Scene == null)
                return false;
            // True once the scene's reach count for the role is at least m_Count, so a count of 0
            // always passes whenever a scene exists.
            return CSingletonCore.Instance().Core.Scene.GetReachPointCount(m_RoleID) >= m_Count;
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length == 2)
            {
                // TryParse makes bad text return false from _Param rather than throw.
                if (!UInt32.TryParse(oVecArg[0], out m_RoleID))
                    return false;
                if (!UInt32.TryParse(oVecArg[1], out m_Count))
                    return false;
                return true;
            }
            return false;
        }
    }

    public class CAiRoleCountCondition : CAiCondition
    {
        /// <summary>
        /// Upper limit on matching NPCs, taken from the second argument.
        /// </summary>
        UInt16 m_wCount;
        /// <summary>
        /// Role IDs taken from the first argument, separated by ':'.
        /// </summary>
        List<UInt32> m_oRoleID = new List<uint>();
        public CAiRoleCountCondition()
        { }

        public override string GetName()
        {
            return "RoleCount";
        }

        public override CAiCondition Create()
        {
            return new CAiRoleCountCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            // Counts battle NPCs whose role ID is in the list, then, in a room scene, NPC IDs
            // still waiting to be added; the result is true while the total stays at or below
            // m_wCount. Example: '101:102;2' with live roles 101 and 102 and one pending 101
            // returns false on the third match.
            if (CSingletonCore.Instance().Core.Scene == null)
                return false;
            List<CUnit> npcList = CSingletonCore.Instance().Core.Scene.GetAllBattleNpc();
            UInt16 wRoleCount = 0;
            for (int i = 0; i < npcList.Count; ++i )
            {
                for (int j = 0; j < m_oRoleID.Count; ++j)
                {
                    if (npcList[i].RoleItem.ID == m_oRoleID[j])
                    {
                        wRoleCount++;
                        // Returns false as soon as the limit is passed, skipping the remaining
                        // NPCs.
                        if (wRoleCount > m_wCount)
                            return false;
                        // break stops at the first matching ID, so one NPC counts only once even
                        // if its role appears twice in the list.
                        break;
                    }
                }
            }

            CRoomSceneController room = null;
            // Pending entries are counted only when the scene controller is a
            // CRoomSceneController; any other controller adds nothing. The pending values are
            // compared directly with the role IDs.
            if ((room = CSingletonCore.Instance().Core.Scene.SceneController as CRoomSceneController) != null)
            {
                List<uint> npcWaitForAdd = room.GetAllWaitAdd2Npc();
                for (int i = 0; i < npcWaitForAdd.Count; ++i)
                {
                    for (int j = 0; j < m_oRoleID.Count; ++j)
                    {
                        if (npcWaitForAdd[i] == m_oRoleID[j])
                        {
                            wRoleCount++;
                            if (wRoleCount > m_wCount)
                                return false;
                            break;
                        }
                    }
                }
            }
            if (wRoleCount <= m_wCount)
                return true;
            return false;
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length == 2)
            {
                // Example: '101:102' gives role IDs 101 and 102. An empty piece, as in '101::102',
                // fails TryParse and rejects the arguments.
                string[] oRoleStrArray = oVecArg[0].Split(':');
                for (int i = 0; i < oRoleStrArray.Length; ++i)
                {
                    UInt32 roleId = 0;
                    if (!UInt32.TryParse(oRoleStrArray[i], out roleId))
                        return false;
                    m_oRoleID.Add(roleId);
                }
                if (!UInt16.TryParse(oVecArg[1], out m_wCount))
                    return false;
                return true;
            }
            return false;
        }
    }
}

/*
 * Defines the finder modes and the IUnitFinder contract, plus two finders. BattleRoleFinder
 * collects the heroes of every role in the local account's system team, and falls back to the
 * account's BattleHeros when there is no team manager or team. MultiUnitFinder merges the results
 * of child finders with distinct modes into one set.
 */
using System.Collections.Generic;
using core.process;
using core.script;
using core.script.statement;
using core.script.expression;
using core.unit;
using core.utility;
using GameCore;

namespace core.skill {
    public enum UnitFinderMode {
        Scene,
        Selected,
        Owner,
        BattleRole,
        SysTeam,
        UsrTeam,
        MultiFinder,
        Summoner,
    }

    public interface IUnitFinder {
        ICollection<CUnit> Find();
        UnitFinderMode Mode { get; }
    }

    public class BattleRoleFinder : IUnitFinder
    {
        /// <summary>
        /// One shared instance whose roles list is cleared and refilled on each Find that finds a
        /// team, so a collection returned earlier changes under whoever holds it.
        /// </summary>
        public static BattleRoleFinder Instance = new BattleRoleFinder();
        private List<CUnit> roles = new List<CUnit>();
        private List<ulong> accounts = new List<ulong>();
        public ICollection<CUnit> Find() 
        {
            CTeamInfoMgr TeamMg = GameCore.CSingletonCore.Instance().Core.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_SYSTEM_TEAM);
            if( TeamMg != null)
            {
                CTeamInfo teamInfo = TeamMg.GetTeamInfoByRoleID(GameCore.CSingletonCore.Instance().Core.Account.GetAccountID());
                if( teamInfo != null )
                {
                    accounts.Clear();
                    roles.Clear();
                    teamInfo.GetRoleIDList(accounts);
                    foreach( ulong roleID in accounts)
                    {
                        roles.AddRange(GameCore.CSingletonCore.Instance().Core.UnitFactory.GetHeroList(roleID));
                    }
                    return roles;
                }
            }
            return GameCore.CSingletonCore.Instance().Core.Account.BattleHeros;
        }

        public UnitFinderMode Mode {
            get { return UnitFinderMode.BattleRole; }
        }
    }
    /// <summary>
    /// 组合Finder
    /// </summary>
    public class MultiUnitFinder : IUnitFinder {
        public MultiUnitFinder() {
        }

        /// <summary>
        /// At most one finder per mode is kept, and a later finder with the same Mode is dropped.
        /// For example, two SelectedUnitFinders for different units keep only the first.
        /// </summary>
        public void AddFinder(IUnitFinder finder) {
            if (!modes.Contains(finder.Mode)) {
                finders.Add(finder);
                modes.Add(finder.Mode);
            }
        }

        public ICollection<CUnit> Find() {
            // A new HashSet per call drops units that several finders return. Its enumeration
            // order is unspecified.
            HashSet<CUnit> units = new HashSet<CUnit>();
            foreach (IUnitFinder finder in finders) {
                foreach (CUnit unit in finder.Find()) {
                    units.Add(unit);
                }
            }
            return units;
        }

        public UnitFinderMode Mode {
            get { return UnitFinderMode.MultiFinder; }
        }

        private List<IUnitFinder> finders = new List<IUnitFinder>();
        private HashSet<UnitFinderMode> modes = new HashSet<UnitFinderMode>();
    }
}

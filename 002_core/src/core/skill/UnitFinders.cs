/*
 * Unit finders for the local account's heroes, plus one that merges other finders.
 * BattleRoleFinder returns the heroes of every account in the local account's system team and
 * falls back to the account's battle heroes. AccountRoleFinder always returns those battle heroes.
 * MultiUnitFinder keeps one finder per mode and unions their results.
 */
using System.Collections.Generic;
using GameCore;

namespace core.skill
{
    public class BattleRoleFinder : IUnitFinder
    {
        public static BattleRoleFinder Instance = new BattleRoleFinder();

        /// <summary>
        /// Reused across calls: Find clears and refills them, so the collection it returns changes
        /// on the next call.
        /// </summary>
        private List<ulong> accounts = new List<ulong>();
        private List<CUnit> roles = new List<CUnit>();

        #region IUnitFinder Members

        public ICollection<GameCore.CUnit> Find()
        {
            CTeamInfoMgr mgr = CSingletonCore.Instance().Core.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_SYSTEM_TEAM);
            if (mgr != null)
            {
                CTeamInfo info = mgr.GetTeamInfoByRoleID(CSingletonCore.Instance().Core.Account.GetAccountID());
                if (info != null)
                {
                    // Cleared only when a team is found; on the fallback path the lists keep their
                    // old contents and are not returned.
                    accounts.Clear();
                    roles.Clear();
                    info.GetRoleIDList(accounts);
                    foreach (ulong account in accounts)
                    {
                        roles.AddRange(CSingletonCore.Instance().Core.UnitFactory.GetHeroList(account));
                    }
                    return roles;
                }
            }
            return CSingletonCore.Instance().Core.Account.BattleHeros;
        }

        public UnitFinderMode Mode
        {
            get { return UnitFinderMode.BattleRole; }
        }

        #endregion
    }

    public class AccountRoleFinder : IUnitFinder
    {
        public static AccountRoleFinder Instance = new AccountRoleFinder();

        #region IUnitFinder Members

        public ICollection<GameCore.CUnit> Find()
        {
            return CSingletonCore.Instance().Core.Account.BattleHeros;
        }

        public UnitFinderMode Mode
        {
            get { return UnitFinderMode.AccountRole; }
        }
        #endregion
    }

    public class MultiUnitFinder : IUnitFinder
    {
        List<IUnitFinder> finders = new List<IUnitFinder>();
        HashSet<UnitFinderMode> modes = new HashSet<UnitFinderMode>();

        /// <summary>
        /// The first finder registered for a mode is kept; later finders with the same mode are
        /// dropped without notice.
        /// </summary>
        public void AddFinder(IUnitFinder finder)
        {
            if (!modes.Contains(finder.Mode))
            {
                finders.Add(finder);
                modes.Add(finder.Mode);
            }
        }

        #region IUnitFinder Members

        /// <summary>
        /// Results go into a new HashSet, so a unit found by several finders appears once and
        /// finder order is not preserved.
        /// </summary>
        public ICollection<GameCore.CUnit> Find()
        {
            HashSet<CUnit> result = new HashSet<CUnit>();
            foreach (IUnitFinder finder in finders)
            {
                foreach (CUnit u in finder.Find())
                {
                    result.Add(u);
                }
            }
            return result;
        }

        public UnitFinderMode Mode
        {
            get { return UnitFinderMode.MultiFinder; }
        }

        #endregion
    }
}

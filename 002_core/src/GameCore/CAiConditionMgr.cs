/*
 * Registry that maps condition names to prototype CAiCondition instances. Names are looked up
 * case-insensitively and with surrounding spaces ignored. Init fills the registry once with a
 * fixed set of condition types, and GetAiCondition then resolves a name to the stored instance.
 */
using System.Collections.Generic;

namespace GameCore
{
    public class CAiConditionMgr
    {
        public CAiConditionMgr(CCore pCore)
        {
            m_pCore = pCore;
        }

        /// <summary>
        /// Registers in the listed order and returns false at the first failure, keeping the
        /// entries added before it. Register fails only on null or on a name already taken, so
        /// calling Init twice fails on the first entry.
        /// </summary>
        public bool Init()
        {
            if (!Register(new CAiBranch()))
            {
                return false;
            }

            if (!Register(new CAiTrueCondition()))
            {
                return false;
            }

            if (!Register(new CAiRandCheck()))
            {
                return false;
            }

            if (!Register(new CAiHpCheck()))
            {
                return false;
            }

            if (!Register(new CAiDistanceCheck()))
            {
                return false;
            }

            if (!Register(new CAiUnitDeadCondition()))
            {
                return false;
            }

            if (!Register(new CAiUnitPosDistanceCondition()))
            {
                return false;
            }

            if (!Register(new CAiBuffCheckCondition()))
            {
                return false;
            }

            if (!Register(new CAiUnitPlayerDistanceCondition()))
            {
                return false;
            }

            if (!Register(new CAiKilledEnemyCountCondition()))
            {
                return false;
            }

            if (!Register(new CAiIsTargetSingCondition()))
            {
                return false;
            }

            if (!Register(new CAiKilledByAnyNpcCountCondition()))
            {
                return false;
            }

            if (!Register(new CAiUnitKilledByPlayerCondition()))
            {
                return false;
            }
            
            if (!Register(new CAiReachPointCountCondition()))
            {
                return false;
            }

            if (!Register(new CAiRoleCountCondition()))
            {
                return false;
            }

            if (!Register(new CAiHasBuffIDCondition()))
            {
                return false;
            }

            if (!Register(new CAiHasBuffTypeCondition()))
            {
                return false;
            }

            if (!Register(new CAiHasNoBuffIDCondition()))
            {
                return false;
            }

            if (!Register(new CAiHasNoBuffTypeCondition()))
            {
                return false;
            }

            if (!Register(new CAiReachPointCondition()))
            {
                return false;
            }

            if (!Register(new CAiSceneValueCheckCondition()))
            {
                return false;
            }

            if (!Register(new CAiCheckHeroInRangeCondition()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The duplicate check uses the same Trim and ToLower form as the key, so "HpCheck" and "
        /// hpcheck" collide. Because it runs before Add, SortedDictionary.Add never meets an
        /// existing key.
        /// </summary>
        public bool Register(CAiCondition pAiCondition)
        {
            if (pAiCondition == null)
            {
                return false;
            }

            if (GetAiCondition(pAiCondition.GetName()) != null)
            {
                return false;
            }

            // The key is the normalized name, while the stored object keeps its own casing in
            // GetName.
            m_oMapAiCondition.Add(pAiCondition.GetName().Trim().ToLower(), pAiCondition);
            return true;
        }

        /// <summary>
        /// "HPCHECK " finds the entry registered as "HpCheck"; an unknown name gives null rather
        /// than throwing.
        /// </summary>
        public CAiCondition GetAiCondition(string strConditionName)
        {
            string strNameTemp = strConditionName.Trim().ToLower();
            CAiCondition pResult = null;
            if (!m_oMapAiCondition.TryGetValue(strNameTemp, out pResult))
            {
                return null;
            }

            return pResult;
        }

        private CCore m_pCore;
        /// <summary>
        /// One shared instance per name; callers get that same object back on every lookup.
        /// </summary>
        private SortedDictionary<string, CAiCondition> m_oMapAiCondition = new SortedDictionary<string, CAiCondition>();

    }
}

/*
 * Turns the text condition and effect lists of AI configs into runtime objects and caches the
 * parsed config per AI ID. GetAiCfg checks the sorted cache first. On a miss it fetches the config
 * from the core's AI table, runs _InitAiCfg on it, and stores it only if parsing succeeded.
 * _InitAiCfg walks each time entry and splits its condition and effect strings on '|'. It resolves
 * each name against the core's condition or effect manager, clones the match with Create, and
 * hands the bracketed argument text to Param. An unknown name, a bad bracket or a rejected
 * argument logs a critical message and fails the whole config.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class CAiCfgMgr
    {
        /// <summary>
        /// Core whose condition manager, effect manager and table manager supply the prototypes and
        /// raw configs; set once in the constructor.
        /// </summary>
        private CCore m_pCore;
        /// <summary>
        /// Holds only configs whose strings parsed fully, keyed by AI ID; entries are added in
        /// GetAiCfg and never removed here.
        /// </summary>
        private SortedDictionary<uint, AiCfg> m_oMapAiCfg = new SortedDictionary<uint, AiCfg>();

        public CAiCfgMgr(CCore pCore)
        {
            m_pCore = pCore;
        }

        /// <summary>
        /// Returns false at the first bad entry; conditions and effects parsed before that point
        /// stay appended to their time entry lists.
        /// </summary>
        private bool _InitAiCfg(AiCfg oAiCfg)
        {
            int nIndex = 0;
            for (nIndex = 0; nIndex < oAiCfg.m_oVecAiTimeInfo.Count; ++nIndex)
            {
                AiTimeInfo oTimeInfo = oAiCfg.m_oVecAiTimeInfo[nIndex];
                // Each '|' piece is one condition, kept in order; a trailing '|' yields an empty
                // piece that still goes through the name lookup.
                string[] strArrAiCondition = oTimeInfo.m_strCondition.Split('|');
                int nBeginIndex = 0;
                int nEndIndex = 0;

                for (int i = 0; i < strArrAiCondition.Length; ++i)
                {
                    string strCondition = strArrAiCondition[i].Trim();
                    // The name ends at the first '('; with no '(' the whole trimmed piece is the
                    // name and the argument text stays empty, so "Branch" gives name "Branch" and
                    // args "".
                    nBeginIndex = strCondition.IndexOf('(');
                    if (nBeginIndex < 0)
                        nBeginIndex = strCondition.Length;

                    string strConditionName = strCondition.Substring(0, nBeginIndex);
                    CAiCondition pAiCondition = m_pCore.AiConditionMgr.GetAiCondition(strConditionName);
                    if (pAiCondition == null)
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} format error in AiID:{1}", "Condition", oAiCfg.AiID);
                        return false;
                    }

                    // The manager hands back a shared prototype, so Create gives a fresh instance
                    // whose parameters belong to this time entry alone.
                    pAiCondition = pAiCondition.Create();
                    string strArgList = "";
                    if (nBeginIndex < strCondition.Length)
                    {
                        // The closing bracket is the last ')', so nested brackets stay inside the
                        // arguments and text after it is dropped: "A(x(1))y" gives args "x(1)".
                        nEndIndex = strCondition.LastIndexOf(')');
                        if (nEndIndex < 0)
                        {
                            CLogProcessor.Instance().LOG_CRI("Read {0} format error in AiID:{1}", "Condition", oAiCfg.AiID);
                            return false;
                        }
                        // Rejects text such as "A)(" where the last ')' comes before the first
                        // '('; "A()" passes with empty arguments.
                        if (nBeginIndex >= nEndIndex)
                        {
                            CLogProcessor.Instance().LOG_CRI("Read {0} error in AiID:{1}", "Condition", oAiCfg.AiID);
                            return false;
                        }

                        // Takes the text strictly between the brackets: for "Foo(1;2)" begin is 3
                        // and end is 7, so Substring(4, 3) yields "1;2".
                        strArgList = strCondition.Substring(nBeginIndex + 1, nEndIndex - nBeginIndex - 1);
                    }

                    // Param splits the argument text on ';' and lets the concrete type check the
                    // count and values.
                    if (!pAiCondition.Param(strArgList))
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} Param error in AiID:{1}", "Condition", oAiCfg.AiID);
                        return false;
                    }

                    oTimeInfo.m_oVecAiCondition.Add(pAiCondition);
                }

                // Effects use the same grammar as conditions: '|' separates entries, the name runs
                // to the first '(' and the arguments to the last ')'.
                string[] strArrAiEffect = oTimeInfo.m_strEffect.Split('|');
                foreach (var strEffect in strArrAiEffect)
                {
                    string strRealEffect = strEffect.Trim();
                    nBeginIndex = strRealEffect.IndexOf('(');
                    if (nBeginIndex < 0)
                        nBeginIndex = strRealEffect.Length;

                    string strEffectname = strRealEffect.Substring(0, nBeginIndex);
                    CAiEffect pAiEffect = m_pCore.AiEffectMgr.GetAiEffect(strEffectname);
                    if (pAiEffect == null)
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} format error in AiID:{1}", "Effect", oAiCfg.AiID);
                        return false;
                    }

                    pAiEffect = pAiEffect.Create();
                    string strArgList = "";
                    if (nBeginIndex < strRealEffect.Length)
                    {
                        nEndIndex = strRealEffect.LastIndexOf(')');
                        if (nEndIndex < 0)
                        {
                            CLogProcessor.Instance().LOG_CRI("Read {0} format error in AiID:{1}", "Effect", oAiCfg.AiID);
                            return false;
                        }
                        if (nBeginIndex >= nEndIndex)
                        {
                            CLogProcessor.Instance().LOG_CRI("Read {0} error in AiID:{1}", "Effect", oAiCfg.AiID);
                            return false;
                        }

                        strArgList = strRealEffect.Substring(nBeginIndex + 1, nEndIndex - nBeginIndex - 1);
                    }

                    if (!pAiEffect.Param(strArgList))
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} Param error in AiID:{1}", "Effect", oAiCfg.AiID);
                        return false;
                    }

                    oTimeInfo.m_oVecAiEffect.Add(pAiEffect);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the parsed config, or null when the table has no such ID or its strings fail to
        /// parse; a failed config is not cached, so later calls look it up again.
        /// </summary>
        public AiCfg GetAiCfg(UInt32 dwAiID)
        {
            AiCfg pCfg = null;

            if (!m_oMapAiCfg.TryGetValue(dwAiID, out pCfg))
            {
                pCfg = m_pCore.TableMgr.AiTable.GetAiCfg(dwAiID);
                if (pCfg == null)
                {
                    return null;
                }

                if (!_InitAiCfg(pCfg))
                {
                    return null;
                }

                // Caching only after a successful parse means a hit returns the same object with
                // its condition and effect lists already filled.
                m_oMapAiCfg.Add(dwAiID, pCfg);
            }
            return pCfg;
        }
    }
}

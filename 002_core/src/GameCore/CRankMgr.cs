/*
 * Client-side cache of rankings. The request methods send rank protocols through the core, and
 * UpdateRankList and UpdateTheFirstRank later store the replies for the getters to read. Per-type
 * data sits in arrays sized ERT_RANK_END and indexed by the enum's integer value. The getters
 * reject ERT_RANK_NONE and anything at or past ERT_RANK_END before indexing. For the arena type,
 * the player's own rank comes from the account summary instead of the reply. The two
 * fighting-grade helpers sum per-hero grades taken from the account's hero data.
 */
using System.Collections.Generic;
using System.Text;
using GameCore;


namespace GameCore
{
    //排行榜管理
    public class CRankMgr
    {
        public CRankMgr(CCore pCore)
        {
            m_pCore = pCore;
        }

        ~CRankMgr()
        {
            
        }

        //获得排行榜
        public bool GetRankListReq(ERankType eRankType)
        {
            PtcC2MReq_GetRankList ptc = new PtcC2MReq_GetRankList();
            ptc.m_eRankType = eRankType;
            // Returns false only when SendProtocol reports failure. True means the request went
            // out, not that a reply arrived; the data shows up later through UpdateRankList.
            if (false == m_pCore.SendProtocol(ptc, false))
            {
                return false;
            }
            return true;
        }

        //获得第一位
        public bool GetTheFirstRankReq()
        {
            PtcC2MReq_GetTheFirstRank ptc = new PtcC2MReq_GetTheFirstRank();
            if (false == m_pCore.SendProtocol(ptc, false))
            {
                return false;
            }
            return true;
        }

        //名字每个字符之间插入换行
        public string TransferName(string name)
        {
            // An empty name gives an empty string. A null name throws on Length.
            if (0 == name.Length)
            {
                return "";
            }

            StringBuilder s = new StringBuilder();
            // The loop stops before the last character so that no newline trails the result. For
            // example, "abc" becomes "a\nb\nc".
            for (int i = 0; i < name.Length - 1; ++i)
            {
                s.AppendFormat("{0}\n", name[i]);
            }
            s.Append(name[name.Length - 1]);

            return s.ToString();
        }

        /// <summary>
        /// Stores the data behind GetRankList, GetMyRank and GetMyLastRank for one rank type.
        /// </summary>
        public void UpdateRankList(ERankType eRankType, List<RankInfo> oRankList, uint dwRank, uint dwLastRank)
        {
            // Stores the list reference as passed, with no bounds check on eRankType. A value
            // outside 0 to ERT_RANK_END - 1 throws here.
            m_oRankList[(int)eRankType] = oRankList;
            if (ERankType.ERT_RANK_ARENA == eRankType)     //竞技场属于rolebase需要特殊处理
            {
                // dwRank and dwLastRank are ignored for the arena type; both values are read from
                // the account's arena data.
                m_dwRank[(int)eRankType] = m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_dwArenaRank;
                m_dwLastRank[(int)eRankType] = m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_dwLastArenaRank;
            }
            else
            {
                m_dwRank[(int)eRankType] = dwRank;
                m_dwLastRank[(int)eRankType] = dwLastRank;
            }
        }

        public void UpdateTheFirstRank(SortedDictionary<ERankType, RankInfo> oTheFirstRank)
        {
            // Clearing first makes each call replace the whole set, so a type missing from the new
            // reply disappears rather than keeping its old entry.
            m_oTheFirstRank.Clear();
            foreach (KeyValuePair<ERankType, RankInfo> i in oTheFirstRank)
            {
                if (m_oTheFirstRank.ContainsKey(i.Key))
                {
                    m_oTheFirstRank[i.Key] = i.Value;
                }
                else
                {
                    m_oTheFirstRank.Add(i.Key, i.Value);
                }
            }
        }

        public Dictionary<ERankType, RankInfo> GetTheFirstRank()
        {
            // Hands out the stored dictionary itself, so the caller sees whatever the next
            // UpdateTheFirstRank call puts in it.
            return m_oTheFirstRank;
        }

        public List<RankInfo> GetRankList(ERankType eRankType)
        {
            if (eRankType <= ERankType.ERT_RANK_NONE || eRankType >= ERankType.ERT_RANK_END)
            {
                // Null here means an invalid type. A valid type that UpdateRankList has never
                // filled also yields null, because array slots start empty.
                return null;
            }
            return m_oRankList[(int)eRankType];
        }

        public uint GetMyRank(ERankType eRankType)
        {
            if (eRankType <= ERankType.ERT_RANK_NONE || eRankType >= ERankType.ERT_RANK_END)
            {
                // 0xFFFFFFFF marks an invalid type. A valid type that was never updated returns 0,
                // the array's default.
                return 0xFFFFFFFF;
            }
            return m_dwRank[(int)eRankType];
        }

        public uint GetMyLastRank(ERankType eRankType)
        {
            if (eRankType <= ERankType.ERT_RANK_NONE || eRankType >= ERankType.ERT_RANK_END)
            {
                return 0xFFFFFFFF;
            }
            return m_dwLastRank[(int)eRankType];
        }

        //所有英雄的战力之和
        public uint GetAllHeroFightingGrade()
        {
            uint fighting = 0;
            // Walks every hero the account owns and adds each one's grade as a uint.
            foreach (KeyValuePair<uint, HeroInfo> pair in m_pCore.GetAccount().GetAllHero())
            {
                fighting += (uint)m_pCore.GetAccount().HeroDevelop.GetHeroFightingGradeForU3D(pair.Key);
            }
            return fighting;
        }

        //竞技场用
        public uint GetArenaTeamFightingGrade()
        {
            uint fighting = 0;
            // Sums only the heroes listed as the arena defence team, in list order. An empty list
            // gives 0.
            List<uint> tempList = m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_oArenaDefenceHeros;
            for (int i = 0; i < tempList.Count; ++i)
            {
                fighting += (uint)m_pCore.GetAccount().HeroDevelop.GetHeroFightingGradeForU3D(tempList[i]);
            }
            return fighting;
        }

        private CCore m_pCore;
        /// <summary>
        /// One slot per enum value from 0 to ERT_RANK_END - 1. Slot 0 (ERT_RANK_NONE) is never read
        /// through the getters.
        /// </summary>
        private List<RankInfo>[] m_oRankList = new List<RankInfo>[(int)ERankType.ERT_RANK_END];
        private uint[] m_dwRank = new uint[(int)ERankType.ERT_RANK_END];
        private uint[] m_dwLastRank = new uint[(int)ERankType.ERT_RANK_END];

        private Dictionary<ERankType, RankInfo> m_oTheFirstRank = new Dictionary<ERankType, RankInfo>();
    }
}

/*
 * Holds static state and helpers for the elite match. That state is the season number, the
 * division-to-zone map and a match-playing flag. It also works out the season schedule from the
 * server clock and row 1 of the elite match table. Every request method gets the core singleton,
 * fills a protocol or RPC argument and sends it, so these methods share no state with each other.
 * DivisionMap must be assigned before any division lookup, because the lookups read the field
 * directly. The sorting helpers return new lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameCore
{
    public class EliteProcessor
    {
        /// <summary>
        /// A Season of 0 means no season is open. The season open time is also derived from this
        /// number.
        /// </summary>
        public static uint Season { get; set; }

        public static ushort DivisionID { get; set; }

        /// <summary>
        /// Maps each division ID to the zone IDs it contains. Keys are kept in ascending order.
        /// </summary>
        public static SortedDictionary<ushort, List<ushort>> DivisionMap
        {
            get { return divisionMap; }
            // Assigning the map also sets DivisionID to the division that holds this server's
            // zone, or 0 if none does. The assigned value must therefore not be null, because the
            // setter scans it at once.
            set
            {
                divisionMap = value;
                DivisionID = GetDivisionID(CSingletonCore.Instance().Core.ZoneID);

            }
        }

        private static SortedDictionary<ushort, List<ushort>> divisionMap = null;
        public static readonly int SecondsInHour = 3600;
        public static readonly int SecondsInOneDay = (24 * SecondsInHour);

        public static bool IsSeasonOpened()
        {
            return !(Season == 0);
        }

        /// <summary>
        /// Registration is allowed only while a season is open and elite match config row 1 exists.
        /// Within that, it is allowed either when that row has no register-close entries, or when
        /// the current rough server time is strictly before the deadline computed below.
        /// </summary>
        public static bool CanRegister()
        {
            if (IsSeasonOpened())
            {
                CCore core = CSingletonCore.Instance().Core;
                EliteMatchCfg cfg = core.TableMgr.EliteMatchTable.GetEliteMatchCfg(1);
                if (cfg != null)
                {
                    if (cfg.m_oRegisterClose.Count == 0)
                    {
                        return true;
                    }
                    else
                    {
                        CSecTime season = SeasonOpenTime;
                        ClockTime time;
                    	// Only the first register-close entry is used. Its key is a 1-based day
                    	// offset from the season open, and its value is a time string parsed by
                    	// ClockTime.Parse.
                    	KeyValuePair<byte, string> daytime = cfg.m_oRegisterClose.First();
                    	ClockTime.Parse(daytime.Value, out time);
                    	// If parsing leaves time null, the method falls through to return false.
                    	if (time != null)
                        {
                            ulong seconds = season.GetTimeSec();
                            KeyValuePair<byte, string> K = cfg.m_oRegisterClose.First();
                            // For example, key 3 with a parsed time of 20:30 gives a deadline of
                            // open + 2*86400 + 20*3600 + 30*60, which is open + 246600 seconds.
                            long deadTime = (long)seconds + (K.Key - 1) * SecondsInOneDay + time.Hour * SecondsInHour + time.Minute * 60;
                            if ((long)core.GetRoughCurrentServerSecTime().GetTimeSec() < deadTime)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Each read builds a new CSecTime, so callers may modify the result freely.
        /// </summary>
        public static CSecTime SeasonOpenTime
        {
            get
            {
                CSecTime result = new CSecTime();
                // Integer division drops the last three digits of Season. The result is then
                // multiplied by 10 and has 1 added, so Season 54321 gives 541 before
                // FromISOWeekDate.
                result.FromISOWeekDate(Season / 1000 * 10 + 1);
                return result;
            }
        }

        /// <summary>
        /// The close time is the open time plus two weeks (2 * 604800 seconds) minus one second.
        /// That makes the season window span exactly fourteen days, inclusive.
        /// </summary>
        public static CSecTime SeasonCloseTime
        {
            get
            {
                CSecTime ret = SeasonOpenTime;
                ret.SetTime(ret.GetTimeSec() + 604800u * 2 - 1);
                return ret;
            }
        }

        /// <summary>
        /// Returns null unless a season is open and config row 1 has at least one match-open entry.
        /// Only the first two entries are tried, in enumeration order. The second is used only when
        /// the first has already passed. If both have passed, the result is null.
        /// </summary>
        public static CSecTime NextMatchTime
        {
            get
            {
                CSecTime ret = null;
                if (IsSeasonOpened())
                {
                    CCore core = CSingletonCore.Instance().Core;
                    EliteMatchCfg cfg =  core.TableMgr.EliteMatchTable.GetEliteMatchCfg(1);
                    if (cfg != null && cfg.m_oMatchOpen.Count > 0)
                    {
                        CSecTime season = SeasonOpenTime;
                        CSecTime now = core.GetRoughCurrentServerSecTime();
                        ret = nextMatchTime(season, now, cfg.m_oMatchOpen.ElementAt(0));
                        if (ret == null && cfg.m_oMatchOpen.Count > 1)
                        {
                            ret = nextMatchTime(season, now, cfg.m_oMatchOpen.ElementAt(1));
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Computes seasonStart + (key - 1) days + hour and minute. It returns that time only if it
        /// is strictly later than now. It returns null when the time string does not parse or the
        /// moment has already passed.
        /// </summary>
        private static CSecTime nextMatchTime(CSecTime seasonStart, CSecTime now, KeyValuePair<byte, string> matchTime)
        {
            CSecTime ret = null;
            ClockTime time;
            ClockTime.Parse(matchTime.Value, out time);
            if (time != null)
            {
            	long matchStart = seasonStart.GetTimeSec() + (matchTime.Key - 1) * SecondsInOneDay + time.Hour * SecondsInHour + time.Minute * 60;
                if ((long)now.GetTimeSec() < matchStart)
                {
                    ret = new CSecTime();
                    // The start is narrowed to uint here because SetTime takes a uint second
                    // count.
                    ret.SetTime((uint)matchStart);
                }
            }
            return ret;
        }

        /// <summary>
        /// Asks for the match history of the given division through the history RPC. The argument
        /// object comes from the core's send template.
        /// </summary>
        public static void GetEliteMatchHistory(ushort DivisionID)
        {
            CCore core = CSingletonCore.Instance().Core;
            EliteMatchHistoryArg rpcArg = (EliteMatchHistoryArg)core.GetSendProtocolTemplate((ushort)NetTypes.eMSC_NotifyEliteMatchHistory);
            rpcArg.m_wDivision = DivisionID;
            core.CallRpc((ushort)NetTypes.eMSC_NotifyEliteMatchHistory, rpcArg);
        }

        /// <summary>
        /// Returns true only in the second week of the season. Now must lie strictly between open
        /// and close, and at least 604800 seconds must have passed since open. For example, open +
        /// 700000 gives true, and open + 100000 gives false.
        /// </summary>
        public static bool IsDivisionOpened()
        {
            if (IsSeasonOpened())
            {
                CCore core = CSingletonCore.Instance().Core;
                CSecTime now = core.GetRoughCurrentServerSecTime();
                if (now > SeasonOpenTime && now < SeasonCloseTime)
                {
                    uint secondsAfterStarted = now.GetTimeSec() - SeasonOpenTime.GetTimeSec();
                    if (secondsAfterStarted >= 604800)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Nothing in this class sets this flag. IsMatchOpened only reports its value.
        /// </summary>
        public static bool HasMatchPlaying { get; set; }

        public static bool IsMatchOpened()
        {
            return HasMatchPlaying;
        }

        /// <summary>
        /// 请求查看比赛
        /// </summary>
        public static void GetWatchingMatchInfo(ushort DivisionID, EEliteMatchType matchTpye)
        {
            // Builds the elite ID as "division:type". For example, division 5 with match type 2
            // gives "5:2". Adding the char to a string produces a string.
            string ID = DivisionID.ToString() + ':' + ((int)matchTpye).ToString();
            CCore core = CSingletonCore.Instance().Core;
            // This builds a new protocol object, where most of the methods below fill the core's
            // send template instead.
            PtcC2BReq_GetEliteMatchRankInfo ptcQuery = new PtcC2BReq_GetEliteMatchRankInfo();
            ptcQuery.m_qwAccountID = core.Account.GetAccountID();
            ptcQuery.m_strEliteID = ID;

            core.SendProtocol(ptcQuery);
        }

        /// <summary>
        /// Scans divisions in ascending key order and returns the first one whose zone list
        /// contains zoneID. It returns 0 when no division contains it.
        /// </summary>
        public static ushort GetDivisionID(ushort zoneID)
        {
            using (SortedDictionary<ushort, List<ushort>>.Enumerator enumerator = divisionMap.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<ushort, List<ushort>> kvp = enumerator.Current;
                    if (kvp.Value.Contains(zoneID))
                        return enumerator.Current.Key;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns null when the division ID is not in the map.
        /// </summary>
        public static List<ushort> GetZoneList(ushort divisionID)
        {
            List<ushort> zoneList = null;
            divisionMap.TryGetValue(divisionID, out zoneList);
            return zoneList;
        }

        /// <summary>
        /// Returns a new list of division IDs in ascending order. Changes to it do not affect the
        /// map.
        /// </summary>
        public static List<ushort> GetDivisionList()
        {
            return divisionMap.Keys.ToList();
        }

		public static void GetEliteMatchQualifiers()
        {
            CCore core = CSingletonCore.Instance().Core;
            GetEliteMatchQualifiersArg rpcArg = (GetEliteMatchQualifiersArg)core.GetSendProtocolTemplate((ushort)NetTypes.eMSC_GetEliteMatchQualifiers);
            core.CallRpc((ushort)NetTypes.eMSC_GetEliteMatchQualifiers, rpcArg);
        }

        /// <summary>
        /// Sends the pay-respect RPC for the given account ID. That ID is the only field set on the
        /// template.
        /// </summary>
        public static void Respect(ulong m_qwAccountID)
        {
            CCore core = CSingletonCore.Instance().Core;
            PayRespectArg rpcArg = (PayRespectArg)core.GetSendProtocolTemplate((ushort)NetTypes.eMSC_PayRespect);
            rpcArg.m_qwAccountID = m_qwAccountID;
            core.CallRpc((ushort)NetTypes.eMSC_PayRespect, rpcArg);
        }

		/// <summary>
		/// The register RPC is sent with its template as it is. No fields are set here.
		/// </summary>
		public static void SignUp()
        {
            CCore core = CSingletonCore.Instance().Core;
            RegisterEliteMatchArg rpcArg = (RegisterEliteMatchArg)core.GetSendProtocolTemplate((ushort)NetTypes.eMSC_RegisterEliteMatch);
            core.CallRpc((ushort)NetTypes.eMSC_RegisterEliteMatch, rpcArg);

        }

        /// <summary>
        /// The ID parameter is sent as the division.
        /// </summary>
        public static void GetEliteMatchStatus( ushort ID,EEliteMatchType matchTpye)
        {
            CCore core = CSingletonCore.Instance().Core;
            EliteMatchStatusArg rpcArg = (EliteMatchStatusArg)core.GetSendProtocolTemplate((ushort)NetTypes.eMSC_EliteMatchStatusUpdate);
            rpcArg.m_wDivision = ID;
            rpcArg.m_eMatchType = matchTpye;
            core.CallRpc((ushort)NetTypes.eMSC_EliteMatchStatusUpdate, rpcArg);
        }

        /// <summary>
        /// Sends the choose-title protocol template through SendProtocol, with no fields set.
        /// </summary>
        public static void GetEliteChange()
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcM2CNtf_ChooseEliteTitle rpcArg = (PtcM2CNtf_ChooseEliteTitle)core.GetSendProtocolTemplate((ushort)NetTypes.ePTCNID_M2C_ChooseEliteTitle);
            core.SendProtocol(rpcArg);
        }

        /// <summary>
        /// The ID is sent as the m_wID of the choose-title RPC. The call returns without waiting
        /// for any reply.
        /// </summary>
        public static void ChooseEliteTitle(ushort ID)
        {
            CCore core = CSingletonCore.Instance().Core;
            ChooseTitleArg rpcArg = (ChooseTitleArg)core.GetSendProtocolTemplate((ushort)NetTypes.eMSC_ChooseTitle);
            rpcArg.m_wID = ID;
            core.CallRpc((ushort)NetTypes.eMSC_ChooseTitle, rpcArg);
        }

        public static void GetDivisionInfo(ushort ID)
        {
            CCore core = CSingletonCore.Instance().Core;
            DivisionInfoArg rpcArg = (DivisionInfoArg)core.GetSendProtocolTemplate((ushort)NetTypes.eMSC_EliteMatchInfoUpdate);
            rpcArg.m_wID = ID;
            core.CallRpc((ushort)NetTypes.eMSC_EliteMatchInfoUpdate, rpcArg);
        }

        /// <summary>
        /// Attaches the current account's ID, so the follow request is always made on behalf of the
        /// logged-in account.
        /// </summary>
        public static void FollowMatch(ushort DivisionID, EEliteMatchType matchTpye)
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2BReq_FollowMatch ptcMatch = (PtcC2BReq_FollowMatch)core.GetSendProtocolTemplate((ushort)NetTypes.ePTCID_EliteMatchFollow);
            ptcMatch.m_qwAccountID = core.Account.GetAccountID();
            ptcMatch.m_wDivisionID = DivisionID;
            ptcMatch.m_eMatchType = matchTpye;
            core.SendProtocol(ptcMatch);
        }

        /// <summary>
        /// This builds a new argument object rather than using the send template. The heros list is
        /// stored by reference, so later changes by the caller are visible in rpcArg.
        /// </summary>
        public static void AddEliteMatchPlayer(ulong id, byte gameIndex, List<uint> heros)
        {
            CCore core = CSingletonCore.Instance().Core;
            AddEliteMatchPlayerArg rpcArg = new AddEliteMatchPlayerArg();
            rpcArg.m_btGameIndex = gameIndex;
            rpcArg.m_oHeros = heros;
            rpcArg.m_qwAccountID = id;
            core.CallRpc((ushort)NetTypes.eMSC_AddEliteMatchPlayer, rpcArg);
        }

        /// <summary>
        /// from fills m_qwWhoRemove and to fills m_qwRemoveWhom. Swapping the arguments reverses
        /// who removes whom.
        /// </summary>
        public static void RemoveEliteMatchPlayer(ulong from, ulong to)
        {
            CCore core = CSingletonCore.Instance().Core;
            RemoveEliteMatchPlayerArg rpcArg = (RemoveEliteMatchPlayerArg)core.GetSendProtocolTemplate((ushort)NetTypes.eMSC_RemoveEliteMatchPlayer);
            rpcArg.m_qwRemoveWhom = to;
            rpcArg.m_qwWhoRemove = from;
            core.CallRpc((ushort)NetTypes.eMSC_RemoveEliteMatchPlayer, rpcArg);
        }

        /// <summary>
        /// Unlike FollowMatch, the account ID is supplied by the caller.
        /// </summary>
        public static void WatchMatch(ulong id, ushort DivisionID, byte index, EEliteMatchType matchTpye)
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2BReq_WatchMatch ptcMatch = (PtcC2BReq_WatchMatch)core.GetSendProtocolTemplate((ushort)NetTypes.ePTCID_WatchMatchStatus);
            ptcMatch.m_qwAccountID = id;
            ptcMatch.m_wDivisionID = DivisionID;
            ptcMatch.m_btGameIndex = index;
            ptcMatch.m_eMatchType = matchTpye;
            core.SendProtocol(ptcMatch);
        }

        /// <summary>
        /// Sends the chosen hero ID as the elite match avatar through SendProtocol.
        /// </summary>
        public static void SetEliteMatchAvatar(uint HeroID)
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2MNtf_SetEliteMatchAvatar ptcSet = (PtcC2MNtf_SetEliteMatchAvatar)core.GetSendProtocolTemplate((ushort)NetTypes.ePTCNID_C2M_SetEliteMatchAvatar);
            ptcSet.m_dwHeroID = HeroID;
            core.SendProtocol(ptcSet);
        }

        /// <summary>
        /// The three values together pick one game, and the server is asked for its player list.
        /// </summary>
        public static void GetEliteMatchPlayers(ushort DivisionID, byte index, EEliteMatchType matchTpye)
        {
            CCore core = CSingletonCore.Instance().Core;
            EliteMatchPlayersArg rpcArg = (EliteMatchPlayersArg)core.GetSendProtocolTemplate((ushort)NetTypes.eMSC_NotifyEliteMatchPlayers);
            rpcArg.m_wDivisionID = DivisionID;
            rpcArg.m_eMatchType = matchTpye;
            rpcArg.m_btGameIndex = index;
            core.CallRpc((ushort)NetTypes.eMSC_NotifyEliteMatchPlayers, rpcArg);
        }

        /// <summary>
        /// Turns the dictionary into IDandNumber pairs and sorts them by value, highest first.
        /// OrderByDescending is stable, so equal values keep ascending key order. For example,
        /// {1:5, 2:9, 3:5} becomes 2:9, 1:5, 3:5.
        /// </summary>
        public static List<IDandNumber> GetSortDicByValue(SortedDictionary<UInt64,UInt32>sortDic)
        {
           List<IDandNumber> list = new List<IDandNumber>();
           foreach(var Elem in sortDic)
           {
               IDandNumber info = new IDandNumber();
               info.id = Elem.Key;
               info.val = Elem.Value;
               list.Add(info);
           }
           list = list.OrderByDescending(current=>current.val).ToList();
           return list;
        }

        /// <summary>
        /// Returns a new list sorted by score, highest first. Reassigning the parameter only
        /// rebinds the local name, so the caller's list keeps its order.
        /// </summary>
        public static List<EliteMatchRegisterInfo> GetSortListByScore(List<EliteMatchRegisterInfo>lists)
        {
           lists = lists.OrderByDescending(current => current.m_dwScore).ToList();
           return lists;
        }

        /// <summary>
        /// Copies each hero's HP percent under the same key. The source is a dictionary, so Add
        /// never meets a duplicate key.
        /// </summary>
        public static SortedDictionary<uint, float> GetHPDic(SortedDictionary<UInt32, UnitSavedInfo> m_oHeroInfo)
        {
            SortedDictionary<uint, float> dic = new SortedDictionary<uint, float>();
            foreach (var unitInfo in m_oHeroInfo)
            {
                dic.Add(unitInfo.Key,unitInfo.Value.m_fHPPercent);
            }
            return dic;
        }
    }
}

/*
 * Holds client-side state and server requests for a 1v1 champion tournament. Win, lose and
 * ban-pick-ready notifications write their server times into one shared static status object and
 * mark it unread. GetFLSatus then reports, once, which of those three events has the latest time.
 * The request methods follow the core template pattern, and many stamp them with the local account
 * id. Small helpers unpack a packed position value, test time deadlines, find the highest
 * elimination level and build hero-id lists. InitOnlineProcessor must run before CurStatus is
 * read.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;

using System.Linq;

namespace GameCore {
	/// <summary>
	/// Starts with uesd set to true and all times at zero, so GetFLSatus returns 0 until a setter
	/// marks it unread.
	/// </summary>
	public class online1v1offlinestatus {
        public bool uesd = true;
        public uint banPickReadyTime = 0;
        public uint loseTime = 0;
        public uint winTime = 0;
        public string m_strOpponentName = "";
        public uint m_dwMatchCount = 0;
        public uint m_dwCurrentMatch = 0;
    }

    public class positionLevel
    {
        public byte position;
        public byte level;
    }

    public class BanPickStatus
    {
        public ulong CurID;
        public GetBanPickStatusRes status;
    }

    public class online1v1Processor {
        /// <summary>
        /// One static instance shared by all three setters and GetFLSatus. Times from earlier
        /// events stay in it and take part in later comparisons.
        /// </summary>
        public static online1v1offlinestatus _online1v1offlinestatus = new online1v1offlinestatus();

        public static BanPickStatus CurStatus;

        public static int GetFLSatus()
        {
            // Returns 0 when no notification has arrived since the last read.
            if (!_online1v1offlinestatus.uesd)
            {
                // The status is marked read before it is compared, so each round of notifications
                // is reported only once.
                _online1v1offlinestatus.uesd = true;
                uint[] times = { _online1v1offlinestatus.winTime, _online1v1offlinestatus.loseTime, _online1v1offlinestatus.banPickReadyTime };   
                // Ties resolve in check order: ban-pick first, then lose, then win. For example,
                // win=100, lose=100, ban=50 gives max 100; 50 does not match, lose does, so the
                // result is 2.
                uint t = times.Max();
                if (t == _online1v1offlinestatus.banPickReadyTime)
                {
                    return 1;
                }
                else if (t == _online1v1offlinestatus.loseTime)
                {
                    return 2;
                }
                else if (t == _online1v1offlinestatus.winTime)
                {
                    return 3;
                }
                else
                {
                    return 4;
                }
            }
            return 0;
        }
        
        public static bool showScore = false;
        public static void SetDirectLoseChampion(PtcB2CNtf_DirectLoseChampion dlc)
        {
            // Copies the opponent name and match counters and stores the server time as loseTime.
            // winTime is left as it was, so GetFLSatus decides by comparing times.
            _online1v1offlinestatus.m_strOpponentName = dlc.m_strOpponentName;
            _online1v1offlinestatus.m_dwMatchCount = dlc.m_dwMatchCount;
            _online1v1offlinestatus.m_dwCurrentMatch = dlc.m_dwCurrentMatch;
            _online1v1offlinestatus.loseTime = dlc.m_dwServerTime;
            _online1v1offlinestatus.uesd = false;
        }
        public static void SetDirectWinChampion(PtcB2CNtf_DirectWinChampion dwc)
        {
            _online1v1offlinestatus.m_strOpponentName = dwc.m_strOpponentName;
            _online1v1offlinestatus.m_dwMatchCount = dwc.m_dwMatchCount;
            _online1v1offlinestatus.m_dwCurrentMatch = dwc.m_dwCurrentMatch;
            _online1v1offlinestatus.winTime = dwc.m_dwServerTime;
            _online1v1offlinestatus.uesd = false;
        }
        /// <summary>
        /// Only the time and unread flag change. The opponent name and match counts keep their last
        /// values.
        /// </summary>
        public static void SetChampionBanPickReady(uint time)
        {
            _online1v1offlinestatus.banPickReadyTime = time;
            _online1v1offlinestatus.uesd = false;
        }

        public static void GetChampionCandidate()
        {
            CCore core = CSingletonCore.Instance().Core;
            GetChampionCandidateArg arg = (GetChampionCandidateArg)core.GetSendProtocolTemplate((uint)EProtocolType.GetChampionCandidate);
            core.CallRpc((uint)EProtocolType.GetChampionCandidate, arg, false);
        }

        public static void GetChampionHistory()
        {
            CCore core = CSingletonCore.Instance().Core;
            GetChampionHistoryArg arg = (GetChampionHistoryArg)core.GetSendProtocolTemplate((uint)EProtocolType.GetChampionHistory);
            core.CallRpc((uint)EProtocolType.GetChampionHistory, arg, false);
        }

        public static void GetChampionRecord()
        {
            CCore core = CSingletonCore.Instance().Core;
            GetChampionRecordArg arg = (GetChampionRecordArg)core.GetSendProtocolTemplate((uint)EProtocolType.GetChampionRecord);
            // Asks for the record of the local account only.
            arg.m_qwAccountID = CSingletonCore.Instance().Core.Account.GetAccountID();
            core.CallRpc((uint)EProtocolType.GetChampionRecord, arg, false);
        }

        public static void WatchChampion(ulong id)
        {
            CCore core = CSingletonCore.Instance().Core;
            WatchChampionArg arg = (WatchChampionArg)core.GetSendProtocolTemplate((uint)EProtocolType.WatchChampion);
            // Sends both the viewer's own account id and the target account id.
            arg.m_qwSelfAccountID = CSingletonCore.Instance().Core.Account.GetAccountID();
            arg.m_qwTargetAccountID = id;
            core.CallRpc((uint)EProtocolType.WatchChampion, arg, false);
        }

        public static positionLevel GetPositionLevel(uint uchampionPosition)
        {
            // The low byte is the position and the next byte is the level; higher bytes are
            // ignored. For example, 515 (0x0203) gives position 3, level 2.
            byte position = (byte)(uchampionPosition & 255);
            uchampionPosition >>= 8;
            byte level = (byte)(uchampionPosition & 255);
            return new positionLevel { position = position, level = level };
        }

        public static bool ReachTime(uint start, uint addtime)
        {
            // This is uint addition, so a sum above uint.MaxValue wraps to a small number, and the
            // check then passes at once.
            uint time = start + addtime;
            // Compares in whole seconds against the current time from CSecTime.
            uint now = CSecTime.GetCurTime().GetTimeSec();
            if(now >= time)
            {
                return true;
            }
            return false;
        }

        public static DateTime GetDateTime(uint start, uint addtime)
        {
            // Uses the same start + addtime sum as ReachTime, converted to a DateTime by CSecTime.
            return CSecTime.ToDateTime(start+addtime);
        }

        public static uint GetLevel(GetEliminationInfoRes res)
        {
            uint Level = 0;
            foreach(var data in res.m_oEliminationList)
            {
                // The last element of each entry's m_oPosition is taken as that entry's level. An
                // entry with an empty m_oPosition makes the index -1 and fails.
                uint l = data.Value.m_oPosition[data.Value.m_oPosition.Count-1];
                if(l > Level)
                {
                    Level = l;
                }
            }
            // The highest level across all entries, or 0 when the elimination list is empty.
            return Level;
        }

        public static void GetChampionHeroList()
        {
            CCore core = CSingletonCore.Instance().Core;
            GetChampionHeroListArg arg = (GetChampionHeroListArg)core.GetSendProtocolTemplate((uint)EProtocolType.GetChampionHeroList);
            core.CallRpc((uint)EProtocolType.GetChampionHeroList, arg, false);
        }

        public static void GetEliminationInfo()
        {
            CCore core = CSingletonCore.Instance().Core;
            GetEliminationInfoArg arg = (GetEliminationInfoArg)core.GetSendProtocolTemplate((uint)EProtocolType.GetEliminationInfo);
            arg.m_qwAccountID = CSingletonCore.Instance().Core.Account.GetAccountID();
            core.CallRpc((uint)EProtocolType.GetEliminationInfo, arg, false);
        }

        public static void GetChampionOpponent()
        {
            CCore core = CSingletonCore.Instance().Core;
            GetChampionOpponentArg arg = (GetChampionOpponentArg)core.GetSendProtocolTemplate((uint)EProtocolType.GetChampionOpponent);
            arg.m_qwAccountID = CSingletonCore.Instance().Core.Account.GetAccountID();
            core.CallRpc((uint)EProtocolType.GetChampionOpponent, arg, false);
        }

        public static void GetHeroStatus()
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcB2CNtf_HeroStatus arg = (PtcB2CNtf_HeroStatus)core.GetSendProtocolTemplate((uint)EProtocolType.GetHeroStatus);
            core.SendProtocol(arg, false);
        }

        public static void GetBanPickStatus()
        {
            CCore core = CSingletonCore.Instance().Core;
            GetBanPickStatusArg arg = (GetBanPickStatusArg)core.GetSendProtocolTemplate((uint)EProtocolType.GetBanPickStatus);
            arg.m_qwAccountID = CSingletonCore.Instance().Core.Account.GetAccountID();
            core.CallRpc((uint)EProtocolType.GetBanPickStatus, arg, false);
        }

        public static void ParticipateChampion()
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2BReq_ParticipateChampion send = (PtcC2BReq_ParticipateChampion)core.GetSendProtocolTemplate((uint)EProtocolType.ParticipateChampion);
            // Stamps the request with the local account id before sending.
            send.m_qwAccountID = CSingletonCore.Instance().Core.Account.GetAccountID();
            core.SendProtocol(send, false);
        }

        public static void PickHero(List<uint> heros)
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2MReq_PickHero send = (PtcC2MReq_PickHero)core.GetSendProtocolTemplate((uint)EProtocolType.PickHero);
            // Hero ids are sent in the caller's order, without filtering; GetHeroList can build
            // this list with zero slots removed.
            send.m_oHeroID = heros;
            core.SendProtocol(send, false);
        }

        public static void BanHero(List<uint> heros)
        {
            CCore core = CSingletonCore.Instance().Core;
            BanHeroArg arg = (BanHeroArg)core.GetSendProtocolTemplate((uint)EProtocolType.BanHero);
            arg.m_oHeroID = heros;
            // Like the other ban-pick calls, it carries the local account id as well as the hero
            // ids.
            arg.m_qwAccountID = CSingletonCore.Instance().Core.Account.GetAccountID();
            core.CallRpc((uint)EProtocolType.BanHero, arg, false);
        }

        public static void InitOnlineProcessor()
        {
            // Until this runs, CurStatus is null. It also sets a fresh, empty status object,
            // replacing any earlier one.
            CurStatus = new BanPickStatus();
            CurStatus.status = new GetBanPickStatusRes();
        }

        /// <summary>
        /// Treats 0 as an empty slot and keeps the order of the rest. For example, (5, 0, 7) gives
        /// [5, 7], and all zeros give an empty list.
        /// </summary>
        public static List<uint> GetHeroList(uint heroid1,uint heroid2,uint heroid3)
        {
            List<uint> result = new List<uint>();
            if (heroid1 != 0)
            {
                result.Add(heroid1);
            }
            if (heroid2 != 0)
            {
                result.Add(heroid2);
            }
            if (heroid3 != 0)
            {
                result.Add(heroid3);
            }
            return result;
        }
    }
}

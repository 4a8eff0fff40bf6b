/*
 * Keeps four registries of callbacks, each keyed by a uint ID, and hands out fixed catalogs of
 * message IDs and of protocol and RPC prototype objects. Each registry maps an ID to a List of
 * delegates. The Add methods create that list on first use and append to it. The Remove methods
 * take out one matching delegate. The Get methods return the stored list itself, or null for an ID
 * that was never added. GetSendProtocolInfo and GetRecvProtocolInfo split the keys of
 * GetAllProtocolTemplate by class-name prefix, and the send set also carries every key of
 * GetAllRpcTemplate.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// The only state is the four registry fields at the end of the class. No method reads one registry
/// while working on another, so calls on different registries can come in any order. Within one
/// registry and one ID, the order of Add calls is the order of the delegates in the returned list,
/// because List.Add always appends at the end.
/// </summary>
public class CProtocolCfgMgr : IProtocolCfgMgr
{
    /// <summary>
    /// Registers a callback in the before-send registry under dwProtocolID. Example: calls with ID
    /// 1121 and delegates A then B leave the list [A, B]. A further call with A gives [A, B, A],
    /// because nothing checks whether the delegate is already present, so one delegate can sit in
    /// the list for one ID more than once.
    /// </summary>
    public void AddBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // The first registration for an ID finds no list yet. Without this guard, the indexer read
        // on the Add step would throw KeyNotFoundException for the missing key.
        if (!m_oMapBeforeSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            // The list is created once per ID and stays in the map for the life of the object.
            // Later Adds for the same ID reuse it, even if every delegate has been removed in
            // between.
            m_oMapBeforeSendProtocolHandlerDelegate[dwProtocolID] = new List<SendProtocolHandlerDelegate>();
        }

        // ContainsKey followed by the indexer makes two SortedDictionary lookups, each logarithmic
        // in the number of distinct IDs held. A null delegate is accepted by List.Add and would be
        // stored and returned like any other element.
        m_oMapBeforeSendProtocolHandlerDelegate[dwProtocolID].Add(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// Unregisters one occurrence of a callback from the before-send registry. An unknown ID, or a
    /// delegate not present in the list, is ignored without any signal to the caller.
    /// </summary>
    public void RemoveBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // Returning early for an ID with no list avoids the KeyNotFoundException the indexer would
        // raise.
        if (!m_oMapBeforeSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            return;
        }

        // List.Remove deletes only the first element equal to the argument under delegate
        // equality, which compares the target object and method. With [A, B, A], removing A leaves
        // [B, A]. The list stays in the dictionary even when it ends up empty. So after the last
        // removal, GetBeforeSendProtocolHandlerDelegate returns an empty list for this ID rather
        // than null.
        m_oMapBeforeSendProtocolHandlerDelegate[dwProtocolID].Remove(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// Returns the stored list for the ID, not a copy. Later Add and Remove calls for the same ID
    /// show up through the reference the caller already holds, and any change the caller makes to
    /// that list changes the registry. If an Add or Remove for this ID happens while a foreach over
    /// the list is running, the enumerator throws InvalidOperationException on its next step.
    /// </summary>
    public List<SendProtocolHandlerDelegate> GetBeforeSendProtocolHandlerDelegate(uint dwProtocolID)
    {
        // The two possible results mean different things. Null means no Add has ever happened for
        // this ID. An empty list means delegates were added and later all removed.
        if (!m_oMapBeforeSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            // Callers must check for null before iterating; this method does not return an empty
            // list for unknown IDs.
            return null;
        }

        return m_oMapBeforeSendProtocolHandlerDelegate[dwProtocolID];
    }

    /// <summary>
    /// Works like the before-send registration but against a separate dictionary. Registering A for
    /// ID 1121 here leaves GetBeforeSendProtocolHandlerDelegate(1121) unchanged. A callback that
    /// should run both before and after a send therefore has to be added to both registries.
    /// </summary>
    public void AddAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // Creates the after-send list for an ID on its first registration. Without the list, the
        // indexer on the append step would throw.
        if (!m_oMapAfterSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            m_oMapAfterSendProtocolHandlerDelegate[dwProtocolID] = new List<SendProtocolHandlerDelegate>();
        }

        // Appends with no duplicate check, so list position follows call order. A caller that
        // walks the list meets the earliest-registered after-send callback first.
        m_oMapAfterSendProtocolHandlerDelegate[dwProtocolID].Add(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// Removes one matching after-send callback. For a list [A, A], one call leaves [A], so a
    /// delegate added twice must be removed twice before it no longer appears.
    /// </summary>
    public void RemoveAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // A missing ID means nothing was ever added to this registry. The call returns without
        // touching the dictionary.
        if (!m_oMapAfterSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            return;
        }

        // The bool that List.Remove returns is discarded, so the caller cannot learn whether the
        // delegate was actually present.
        m_oMapAfterSendProtocolHandlerDelegate[dwProtocolID].Remove(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// Returns the live after-send list or null. An ID whose callbacks were all removed still has
    /// its empty list stored, so it yields that empty list, not null.
    /// </summary>
    public List<SendProtocolHandlerDelegate> GetAfterSendProtocolHandlerDelegate(uint dwProtocolID)
    {
        // This guard keeps the indexer from throwing KeyNotFoundException for an ID with no
        // after-send registration.
        if (!m_oMapAfterSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            return null;
        }

        return m_oMapAfterSendProtocolHandlerDelegate[dwProtocolID];
    }

    /// <summary>
    /// Registers a ProtocolHandlerDelegate, a different delegate type from the send hooks, in a
    /// third registry. All three protocol registries are keyed by the same uint protocol ID but are
    /// separate dictionaries. One ID can therefore have entries in all three at once, and removing
    /// from one leaves the others unchanged.
    /// </summary>
    public void AddProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // The first handler for an ID creates its list; later handlers for the same ID are
        // appended to it.
        if (!m_oMapProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            m_oMapProtocolHandlerDelegate[dwProtocolID] = new List<ProtocolHandlerDelegate>();
        }

        // Example: adding H1 for ID 1145 and then H2 for 1145 stores [H1, H2] under key 1145.
        // Adding H1 for 1175 creates a separate list [H1] under 1175. The SortedDictionary keeps
        // keys ascending, so enumerating the field visits 1145 before 1175 whatever order the Adds
        // came in.
        m_oMapProtocolHandlerDelegate[dwProtocolID].Add(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// Removes the first handler equal to the argument from the list for dwProtocolID only. Other
    /// IDs that hold the same delegate keep it, so a handler registered under several IDs needs one
    /// Remove per ID.
    /// </summary>
    public void RemoveProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // With no list for the ID there is nothing to remove, so the method returns instead of
        // letting the indexer throw.
        if (!m_oMapProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            return;
        }

        // The emptied list is left in place. After the last handler for an ID is removed, the key
        // still exists and ContainsKey in this class still finds it.
        m_oMapProtocolHandlerDelegate[dwProtocolID].Remove(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// Returns the handler list for a protocol ID, or null when none was ever added. Because the
    /// list object itself is handed out, a caller that keeps it will see handlers appended by later
    /// AddProtocolHandlerDelegate calls for the same ID.
    /// </summary>
    public List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(uint dwProtocolID)
    {
        if (!m_oMapProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            // Null is returned only for IDs that were never added. An ID whose handlers were all
            // removed returns its stored empty list instead.
            return null;
        }

        return m_oMapProtocolHandlerDelegate[dwProtocolID];
    }

    /// <summary>
    /// Registers an RPC callback keyed by dwRpcID in a fourth dictionary. RPC IDs and protocol IDs
    /// live in separate maps, so an RPC ID equal to some protocol ID never mixes its callbacks with
    /// protocol handlers.
    /// </summary>
    public void AddRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate)
    {
        // Creates the RPC list on the first registration for this ID, so the indexer below always
        // finds a key.
        if (!m_oMapRpcHandlerDelegate.ContainsKey(dwRpcID))
        {
            m_oMapRpcHandlerDelegate[dwRpcID] = new List<RpcHandlerDelegate>();
        }

        // Appends in the same way as the protocol registries: duplicates accumulate and order
        // follows call order, so two Adds of one delegate put it in the list twice.
        m_oMapRpcHandlerDelegate[dwRpcID].Add(oRpcHandlerDelegate);
    }

    /// <summary>
    /// Removes the first RPC delegate equal to the argument. Unknown IDs and absent delegates are
    /// ignored without reporting either.
    /// </summary>
    public void RemoveRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate)
    {
        if (!m_oMapRpcHandlerDelegate.ContainsKey(dwRpcID))
        {
            // An RPC ID with no registration has no list, so this returns before the indexer could
            // throw.
            return;
        }

        // As in the protocol registries, the emptied list is not removed from the map, so the key
        // stays present.
        m_oMapRpcHandlerDelegate[dwRpcID].Remove(oRpcHandlerDelegate);
    }

    /// <summary>
    /// Returns the live list of RPC callbacks for the ID, or null if none was ever added. While a
    /// caller iterates this list, no Add or Remove may run for the same ID, because List
    /// enumeration throws once the list changes.
    /// </summary>
    public List<RpcHandlerDelegate> GetRpcHandlerDelegate(uint dwRpcID)
    {
        if (!m_oMapRpcHandlerDelegate.ContainsKey(dwRpcID))
        {
            return null;
        }

        return m_oMapRpcHandlerDelegate[dwRpcID];
    }

    /// <summary>
    /// Builds a new OBBENOR.SortedSet&lt;uint&gt; on each call, so every caller gets its own
    /// instance and changes to one result cannot reach later calls. The IDs come in two runs. The
    /// first run is the keys of GetAllProtocolTemplate whose class names start with PtcC2B, PtcC2G,
    /// PtcC2M or PtcC2R, in the order that method lists them. The second run is every key of
    /// GetAllRpcTemplate, in that method's order. Adding a PtcC2 template or an RPC template
    /// without adding its ID here leaves it out of this set.
    /// </summary>
    public OBBENOR.SortedSet<uint> GetSendProtocolInfo()
    {
        OBBENOR.SortedSet<uint> oSet = new OBBENOR.SortedSet<uint>();
        // The protocol run starts with 1121, which GetAllProtocolTemplate maps to
        // PtcC2BReq_ApplyPK2V2Queue. Its counterpart PtcB2CAck_ApplyPK2V2Queue has ID 1145, and
        // that is the first ID of GetRecvProtocolInfo, not of this set.
        oSet.Add(1121u);
        oSet.Add(1117u);
        oSet.Add(1174u);
        oSet.Add(1471u);
        oSet.Add(1116u);
        oSet.Add(1305u);
        oSet.Add(1461u);
        oSet.Add(1216u);
        oSet.Add(1100u);
        oSet.Add(1130u);
        oSet.Add(1194u);
        oSet.Add(1182u);
        oSet.Add(1432u);
        oSet.Add(1097u);
        oSet.Add(1140u);
        oSet.Add(1190u);
        oSet.Add(1090u);
        oSet.Add(1142u);
        oSet.Add(1079u);
        oSet.Add(1374u);
        oSet.Add(1087u);
        oSet.Add(1141u);
        oSet.Add(1095u);
        oSet.Add(1086u);
        oSet.Add(1135u);
        oSet.Add(1311u);
        // The PtcC2B entries end just before this one. From here the IDs follow the PtcC2G
        // templates: 713 is PtcC2GAck_SpeedHackDetector, and the next, 501, is
        // PtcC2GNtf_CancelSkill.
        oSet.Add(713u);
        oSet.Add(501u);
        oSet.Add(502u);
        oSet.Add(1127u);
        oSet.Add(128u);
        oSet.Add(690u);
        oSet.Add(473u);
        oSet.Add(1332u);
        oSet.Add(129u);
        oSet.Add(127u);
        oSet.Add(703u);
        // 788, PtcC2GReq_ActivityPackage, begins the PtcC2GReq run. The template gives
        // PtcG2CAck_ActivityPackage the ID 789, and 789 appears in the receive set rather than
        // here.
        oSet.Add(788u);
        oSet.Add(454u);
        oSet.Add(992u);
        oSet.Add(606u);
        oSet.Add(491u);
        oSet.Add(602u);
        oSet.Add(878u);
        oSet.Add(880u);
        oSet.Add(585u);
        oSet.Add(463u);
        oSet.Add(1057u);
        oSet.Add(671u);
        oSet.Add(733u);
        oSet.Add(1386u);
        oSet.Add(1384u);
        oSet.Add(560u);
        oSet.Add(1444u);
        oSet.Add(456u);
        oSet.Add(1109u);
        // 160 is PtcC2GReq_BuySkillPoint. The template's PtcG2CAck_BuySkillPoint is 161, which
        // GetRecvProtocolInfo lists, so the send and receive halves of this pair sit in different
        // sets.
        oSet.Add(160u);
        oSet.Add(534u);
        oSet.Add(353u);
        oSet.Add(364u);
        oSet.Add(912u);
        oSet.Add(396u);
        oSet.Add(133u);
        oSet.Add(708u);
        oSet.Add(434u);
        oSet.Add(916u);
        oSet.Add(410u);
        oSet.Add(154u);
        oSet.Add(425u);
        oSet.Add(1067u);
        oSet.Add(906u);
        oSet.Add(494u);
        oSet.Add(1290u);
        oSet.Add(170u);
        oSet.Add(1198u);
        oSet.Add(530u);
        oSet.Add(1220u);
        oSet.Add(1218u);
        oSet.Add(1222u);
        oSet.Add(751u);
        oSet.Add(1473u);
        oSet.Add(735u);
        oSet.Add(845u);
        oSet.Add(940u);
        oSet.Add(139u);
        oSet.Add(1238u);
        oSet.Add(388u);
        oSet.Add(1002u);
        oSet.Add(852u);
        oSet.Add(866u);
        oSet.Add(850u);
        oSet.Add(858u);
        oSet.Add(673u);
        oSet.Add(478u);
        oSet.Add(412u);
        oSet.Add(352u);
        oSet.Add(1375u);
        oSet.Add(945u);
        oSet.Add(562u);
        oSet.Add(1231u);
        // 173 is PtcC2GReq_GetMailAttachment. Its template partner PtcG2CAck_GetMailAttachment, ID
        // 174, sits in the receive set.
        oSet.Add(173u);
        oSet.Add(1256u);
        oSet.Add(1165u);
        oSet.Add(591u);
        oSet.Add(152u);
        oSet.Add(1191u);
        oSet.Add(785u);
        oSet.Add(536u);
        oSet.Add(546u);
        oSet.Add(543u);
        oSet.Add(786u);
        oSet.Add(435u);
        oSet.Add(1366u);
        oSet.Add(796u);
        oSet.Add(853u);
        oSet.Add(163u);
        oSet.Add(772u);
        oSet.Add(524u);
        oSet.Add(654u);
        oSet.Add(1059u);
        oSet.Add(851u);
        oSet.Add(914u);
        oSet.Add(1082u);
        oSet.Add(667u);
        oSet.Add(527u);
        oSet.Add(715u);
        oSet.Add(729u);
        oSet.Add(192u);
        oSet.Add(157u);
        oSet.Add(646u);
        oSet.Add(669u);
        oSet.Add(423u);
        oSet.Add(589u);
        oSet.Add(373u);
        oSet.Add(1063u);
        oSet.Add(303u);
        oSet.Add(1006u);
        oSet.Add(1210u);
        oSet.Add(1208u);
        oSet.Add(372u);
        oSet.Add(168u);
        oSet.Add(220u);
        oSet.Add(418u);
        oSet.Add(306u);
        oSet.Add(580u);
        oSet.Add(476u);
        oSet.Add(1013u);
        oSet.Add(774u);
        oSet.Add(428u);
        oSet.Add(261u);
        oSet.Add(1204u);
        // 700 is PtcC2GReq_SaoDangTower. PtcG2CAck_SaoDangTower, ID 701, is the matching
        // receive-set entry in the template.
        oSet.Add(700u);
        oSet.Add(496u);
        oSet.Add(540u);
        oSet.Add(584u);
        oSet.Add(421u);
        oSet.Add(928u);
        oSet.Add(981u);
        oSet.Add(896u);
        oSet.Add(324u);
        oSet.Add(618u);
        oSet.Add(1066u);
        oSet.Add(872u);
        oSet.Add(1285u);
        oSet.Add(1060u);
        oSet.Add(447u);
        oSet.Add(1053u);
        oSet.Add(329u);
        oSet.Add(368u);
        oSet.Add(1242u);
        oSet.Add(323u);
        oSet.Add(1494u);
        oSet.Add(1247u);
        oSet.Add(1007u);
        oSet.Add(1239u);
        oSet.Add(1379u);
        oSet.Add(1092u);
        oSet.Add(609u);
        oSet.Add(582u);
        oSet.Add(1399u);
        oSet.Add(1003u);
        oSet.Add(795u);
        oSet.Add(1227u);
        oSet.Add(1390u);
        oSet.Add(696u);
        oSet.Add(753u);
        // The PtcC2M templates start here with 1125, PtcC2MAck_DoLuaString. The template's
        // PtcM2CReq_DoLuaString is 1124, and that ID is listed by GetRecvProtocolInfo.
        oSet.Add(1125u);
        oSet.Add(226u);
        oSet.Add(280u);
        oSet.Add(254u);
        oSet.Add(187u);
        oSet.Add(1346u);
        oSet.Add(1347u);
        oSet.Add(1313u);
        oSet.Add(393u);
        oSet.Add(522u);
        oSet.Add(228u);
        oSet.Add(230u);
        oSet.Add(308u);
        oSet.Add(908u);
        oSet.Add(815u);
        oSet.Add(959u);
        oSet.Add(246u);
        oSet.Add(183u);
        oSet.Add(366u);
        oSet.Add(142u);
        oSet.Add(248u);
        oSet.Add(1483u);
        oSet.Add(665u);
        oSet.Add(564u);
        oSet.Add(677u);
        oSet.Add(1341u);
        oSet.Add(1350u);
        oSet.Add(300u);
        oSet.Add(727u);
        oSet.Add(1259u);
        oSet.Add(566u);
        oSet.Add(888u);
        oSet.Add(343u);
        oSet.Add(175u);
        oSet.Add(1280u);
        oSet.Add(247u);
        oSet.Add(177u);
        oSet.Add(614u);
        oSet.Add(361u);
        oSet.Add(442u);
        oSet.Add(687u);
        oSet.Add(244u);
        oSet.Add(123u);
        oSet.Add(243u);
        oSet.Add(510u);
        oSet.Add(604u);
        oSet.Add(1361u);
        oSet.Add(275u);
        oSet.Add(679u);
        oSet.Add(471u);
        oSet.Add(1269u);
        oSet.Add(1476u);
        oSet.Add(533u);
        oSet.Add(532u);
        oSet.Add(229u);
        oSet.Add(227u);
        oSet.Add(241u);
        oSet.Add(242u);
        oSet.Add(240u);
        oSet.Add(349u);
        oSet.Add(736u);
        oSet.Add(439u);
        oSet.Add(722u);
        oSet.Add(526u);
        oSet.Add(262u);
        // The last three protocol IDs before the RPC run are the PtcC2R templates: 203 is
        // PtcC2RReq_Login, 116 is PtcC2RReq_Logout and 1088 is PtcC2RReq_Test.
        oSet.Add(203u);
        oSet.Add(116u);
        oSet.Add(1088u);
        // From this entry on, every key of GetAllRpcTemplate follows in that method's order. It
        // starts with 1314, RpcC2BReq_AddEliteMatchPlayer, and ends with 860,
        // RpcC2MReq_WithdrawRedPacket. Any RPC added to or dropped from that template needs the
        // same change here, or this set stops covering it.
        oSet.Add(1314u);
        oSet.Add(1358u);
        oSet.Add(1504u);
        oSet.Add(1509u);
        oSet.Add(1306u);
        oSet.Add(1322u);
        oSet.Add(1319u);
        oSet.Add(1310u);
        oSet.Add(893u);
        oSet.Add(629u);
        oSet.Add(1360u);
        oSet.Add(1503u);
        oSet.Add(1065u);
        oSet.Add(958u);
        oSet.Add(1405u);
        oSet.Add(1409u);
        oSet.Add(1397u);
        oSet.Add(1357u);
        oSet.Add(1398u);
        oSet.Add(1457u);
        oSet.Add(1356u);
        oSet.Add(1009u);
        oSet.Add(1056u);
        oSet.Add(1340u);
        oSet.Add(1011u);
        oSet.Add(1001u);
        oSet.Add(985u);
        oSet.Add(986u);
        oSet.Add(1255u);
        oSet.Add(975u);
        oSet.Add(1448u);
        oSet.Add(1436u);
        oSet.Add(1315u);
        oSet.Add(1470u);
        oSet.Add(1394u);
        // The RpcC2B part of the RPC run ends before this entry. 1228, RpcC2GReq_AwardBreakThough,
        // begins the RpcC2G part, in the same sequence as the RPC template.
        oSet.Add(1228u);
        oSet.Add(1200u);
        oSet.Add(1502u);
        oSet.Add(723u);
        oSet.Add(1293u);
        oSet.Add(1294u);
        oSet.Add(216u);
        oSet.Add(1038u);
        oSet.Add(1466u);
        oSet.Add(500u);
        oSet.Add(1505u);
        oSet.Add(1513u);
        oSet.Add(1512u);
        oSet.Add(1459u);
        oSet.Add(406u);
        oSet.Add(422u);
        oSet.Add(218u);
        oSet.Add(212u);
        oSet.Add(213u);
        oSet.Add(1297u);
        oSet.Add(1008u);
        oSet.Add(134u);
        oSet.Add(1458u);
        oSet.Add(1465u);
        oSet.Add(1464u);
        oSet.Add(910u);
        oSet.Add(694u);
        oSet.Add(693u);
        oSet.Add(692u);
        oSet.Add(748u);
        oSet.Add(998u);
        oSet.Add(1382u);
        oSet.Add(704u);
        oSet.Add(1274u);
        oSet.Add(1451u);
        oSet.Add(820u);
        oSet.Add(1392u);
        oSet.Add(214u);
        oSet.Add(211u);
        oSet.Add(1296u);
        oSet.Add(204u);
        oSet.Add(210u);
        oSet.Add(209u);
        oSet.Add(208u);
        oSet.Add(1288u);
        oSet.Add(1309u);
        oSet.Add(420u);
        oSet.Add(1134u);
        oSet.Add(1447u);
        oSet.Add(1445u);
        oSet.Add(1446u);
        oSet.Add(205u);
        oSet.Add(416u);
        oSet.Add(645u);
        oSet.Add(1026u);
        oSet.Add(290u);
        oSet.Add(1289u);
        oSet.Add(1393u);
        oSet.Add(207u);
        oSet.Add(405u);
        oSet.Add(206u);
        oSet.Add(215u);
        oSet.Add(1338u);
        oSet.Add(1287u);
        oSet.Add(1330u);
        oSet.Add(1037u);
        oSet.Add(1123u);
        oSet.Add(1004u);
        oSet.Add(1120u);
        oSet.Add(1005u);
        // 380, RpcC2MAck_ApplyForguild, begins the RpcC2M part of the RPC run. This part continues
        // to the final ID, 860.
        oSet.Add(380u);
        oSet.Add(557u);
        oSet.Add(983u);
        oSet.Add(686u);
        oSet.Add(816u);
        oSet.Add(869u);
        oSet.Add(379u);
        oSet.Add(313u);
        oSet.Add(314u);
        oSet.Add(384u);
        oSet.Add(390u);
        oSet.Add(387u);
        oSet.Add(1302u);
        oSet.Add(688u);
        oSet.Add(575u);
        oSet.Add(315u);
        oSet.Add(682u);
        oSet.Add(725u);
        oSet.Add(386u);
        oSet.Add(224u);
        oSet.Add(699u);
        oSet.Add(841u);
        oSet.Add(309u);
        oSet.Add(310u);
        oSet.Add(427u);
        oSet.Add(691u);
        oSet.Add(681u);
        oSet.Add(1308u);
        oSet.Add(231u);
        oSet.Add(576u);
        oSet.Add(577u);
        oSet.Add(923u);
        oSet.Add(402u);
        oSet.Add(738u);
        oSet.Add(741u);
        oSet.Add(742u);
        oSet.Add(740u);
        oSet.Add(451u);
        oSet.Add(404u);
        oSet.Add(378u);
        oSet.Add(392u);
        oSet.Add(467u);
        oSet.Add(445u);
        oSet.Add(578u);
        oSet.Add(892u);
        oSet.Add(459u);
        oSet.Add(579u);
        oSet.Add(383u);
        oSet.Add(297u);
        oSet.Add(311u);
        oSet.Add(911u);
        oSet.Add(875u);
        oSet.Add(848u);
        oSet.Add(849u);
        oSet.Add(595u);
        oSet.Add(596u);
        oSet.Add(436u);
        oSet.Add(684u);
        oSet.Add(804u);
        oSet.Add(689u);
        oSet.Add(597u);
        oSet.Add(381u);
        oSet.Add(382u);
        oSet.Add(1304u);
        oSet.Add(263u);
        oSet.Add(289u);
        oSet.Add(1307u);
        oSet.Add(1018u);
        oSet.Add(702u);
        oSet.Add(598u);
        oSet.Add(221u);
        oSet.Add(222u);
        oSet.Add(599u);
        oSet.Add(844u);
        oSet.Add(569u);
        oSet.Add(558u);
        oSet.Add(920u);
        oSet.Add(984u);
        oSet.Add(877u);
        oSet.Add(728u);
        oSet.Add(449u);
        oSet.Add(385u);
        oSet.Add(860u);
        // Nothing caches the set, so each call repeats every Add above and allocates a new set.
        return oSet;
    }

    /// <summary>
    /// Builds a new OBBENOR.SortedSet&lt;uint&gt; per call holding the remaining protocol IDs.
    /// These are the keys of GetAllProtocolTemplate whose class names do not start with PtcC2, in
    /// the template's order, running from the PtcB2C entries through the PtcX2C ones. Each call
    /// returns a separate instance the caller may change freely.
    /// </summary>
    public OBBENOR.SortedSet<uint> GetRecvProtocolInfo()
    {
        OBBENOR.SortedSet<uint> oSet = new OBBENOR.SortedSet<uint>();
        // 1145 is PtcB2CAck_ApplyPK2V2Queue, the partner of 1121 (PtcC2BReq_ApplyPK2V2Queue) in
        // the send set. The PtcB2C entries run up to 1098, PtcB2CReq_InviteMapCopyTeam.
        oSet.Add(1145u);
        oSet.Add(1175u);
        oSet.Add(1081u);
        oSet.Add(1217u);
        oSet.Add(1131u);
        oSet.Add(1181u);
        oSet.Add(1180u);
        oSet.Add(1455u);
        oSet.Add(1196u);
        oSet.Add(1091u);
        oSet.Add(1143u);
        oSet.Add(1085u);
        oSet.Add(1202u);
        oSet.Add(1096u);
        oSet.Add(1103u);
        oSet.Add(1370u);
        oSet.Add(1368u);
        oSet.Add(1472u);
        oSet.Add(1403u);
        oSet.Add(1371u);
        oSet.Add(1320u);
        oSet.Add(398u);
        oSet.Add(1367u);
        oSet.Add(1433u);
        oSet.Add(1449u);
        oSet.Add(1435u);
        oSet.Add(1420u);
        oSet.Add(1469u);
        oSet.Add(1363u);
        oSet.Add(1434u);
        oSet.Add(1485u);
        oSet.Add(1098u);
        // 789, PtcG2CAck_ActivityPackage, begins the PtcG2C templates. Here the PtcC2GReq in the
        // send set and its PtcG2CAck are one ID apart, 788 and 789.
        oSet.Add(789u);
        oSet.Add(455u);
        oSet.Add(657u);
        oSet.Add(607u);
        oSet.Add(492u);
        oSet.Add(603u);
        oSet.Add(879u);
        oSet.Add(881u);
        oSet.Add(586u);
        oSet.Add(464u);
        oSet.Add(1058u);
        oSet.Add(672u);
        oSet.Add(755u);
        oSet.Add(1387u);
        oSet.Add(1385u);
        oSet.Add(561u);
        oSet.Add(453u);
        oSet.Add(1110u);
        // 161 is PtcG2CAck_BuySkillPoint, one above the send set's 160 for
        // PtcC2GReq_BuySkillPoint.
        oSet.Add(161u);
        oSet.Add(535u);
        oSet.Add(354u);
        oSet.Add(468u);
        oSet.Add(913u);
        oSet.Add(397u);
        oSet.Add(709u);
        oSet.Add(411u);
        oSet.Add(155u);
        oSet.Add(426u);
        oSet.Add(495u);
        oSet.Add(171u);
        oSet.Add(1199u);
        oSet.Add(531u);
        oSet.Add(1221u);
        oSet.Add(1219u);
        oSet.Add(1223u);
        oSet.Add(752u);
        oSet.Add(389u);
        oSet.Add(847u);
        oSet.Add(867u);
        oSet.Add(854u);
        oSet.Add(856u);
        oSet.Add(674u);
        oSet.Add(994u);
        oSet.Add(1463u);
        oSet.Add(563u);
        // 174 is PtcG2CAck_GetMailAttachment, paired in the template with 173 in the send set.
        oSet.Add(174u);
        oSet.Add(1166u);
        oSet.Add(592u);
        oSet.Add(375u);
        oSet.Add(1193u);
        oSet.Add(793u);
        oSet.Add(537u);
        oSet.Add(547u);
        oSet.Add(544u);
        oSet.Add(787u);
        oSet.Add(541u);
        oSet.Add(857u);
        oSet.Add(164u);
        oSet.Add(773u);
        oSet.Add(525u);
        oSet.Add(855u);
        oSet.Add(915u);
        oSet.Add(668u);
        oSet.Add(528u);
        oSet.Add(716u);
        oSet.Add(730u);
        oSet.Add(193u);
        oSet.Add(328u);
        oSet.Add(647u);
        oSet.Add(670u);
        oSet.Add(424u);
        oSet.Add(590u);
        oSet.Add(374u);
        oSet.Add(1064u);
        oSet.Add(304u);
        oSet.Add(1212u);
        oSet.Add(1211u);
        oSet.Add(1209u);
        oSet.Add(169u);
        oSet.Add(419u);
        oSet.Add(307u);
        oSet.Add(581u);
        oSet.Add(483u);
        oSet.Add(429u);
        oSet.Add(1203u);
        oSet.Add(1205u);
        oSet.Add(701u);
        oSet.Add(497u);
        oSet.Add(929u);
        oSet.Add(979u);
        oSet.Add(1115u);
        oSet.Add(499u);
        oSet.Add(1054u);
        oSet.Add(369u);
        oSet.Add(153u);
        oSet.Add(1495u);
        oSet.Add(610u);
        oSet.Add(583u);
        oSet.Add(697u);
        oSet.Add(754u);
        // 407, PtcG2CNtf_AccountDianJinInfo, begins the PtcG2CNtf templates. None of these has a
        // PtcC2G partner listed in the template under an adjacent name.
        oSet.Add(407u);
        oSet.Add(414u);
        oSet.Add(1020u);
        oSet.Add(1152u);
        oSet.Add(1321u);
        oSet.Add(1298u);
        oSet.Add(1388u);
        oSet.Add(1029u);
        oSet.Add(417u);
        oSet.Add(124u);
        oSet.Add(639u);
        oSet.Add(217u);
        oSet.Add(1333u);
        oSet.Add(188u);
        oSet.Add(554u);
        oSet.Add(630u);
        oSet.Add(572u);
        oSet.Add(465u);
        oSet.Add(553u);
        oSet.Add(1383u);
        oSet.Add(181u);
        oSet.Add(1518u);
        oSet.Add(503u);
        oSet.Add(505u);
        oSet.Add(504u);
        oSet.Add(1402u);
        oSet.Add(135u);
        oSet.Add(132u);
        oSet.Add(1514u);
        oSet.Add(433u);
        oSet.Add(917u);
        oSet.Add(922u);
        oSet.Add(1137u);
        oSet.Add(1136u);
        oSet.Add(1139u);
        oSet.Add(1138u);
        oSet.Add(131u);
        oSet.Add(989u);
        oSet.Add(555u);
        oSet.Add(1299u);
        oSet.Add(1389u);
        oSet.Add(1291u);
        oSet.Add(172u);
        oSet.Add(552u);
        oSet.Add(695u);
        oSet.Add(1248u);
        oSet.Add(1240u);
        oSet.Add(1107u);
        oSet.Add(612u);
        oSet.Add(109u);
        oSet.Add(1352u);
        oSet.Add(1376u);
        oSet.Add(1441u);
        oSet.Add(1257u);
        oSet.Add(568u);
        oSet.Add(1443u);
        oSet.Add(180u);
        oSet.Add(819u);
        oSet.Add(556u);
        oSet.Add(1206u);
        oSet.Add(158u);
        oSet.Add(909u);
        oSet.Add(640u);
        oSet.Add(1277u);
        oSet.Add(1442u);
        oSet.Add(1437u);
        oSet.Add(705u);
        oSet.Add(1467u);
        oSet.Add(477u);
        oSet.Add(1195u);
        oSet.Add(924u);
        oSet.Add(925u);
        oSet.Add(884u);
        oSet.Add(182u);
        oSet.Add(1077u);
        oSet.Add(1331u);
        oSet.Add(469u);
        oSet.Add(1022u);
        oSet.Add(1023u);
        oSet.Add(1163u);
        oSet.Add(125u);
        oSet.Add(490u);
        oSet.Add(1201u);
        oSet.Add(1014u);
        oSet.Add(775u);
        oSet.Add(642u);
        oSet.Add(1021u);
        oSet.Add(794u);
        oSet.Add(484u);
        oSet.Add(1111u);
        oSet.Add(1106u);
        oSet.Add(1112u);
        oSet.Add(319u);
        oSet.Add(719u);
        oSet.Add(873u);
        oSet.Add(1286u);
        oSet.Add(1040u);
        oSet.Add(520u);
        oSet.Add(783u);
        oSet.Add(1167u);
        oSet.Add(336u);
        oSet.Add(1439u);
        oSet.Add(1128u);
        oSet.Add(1244u);
        oSet.Add(159u);
        oSet.Add(130u);
        oSet.Add(651u);
        oSet.Add(650u);
        oSet.Add(1438u);
        oSet.Add(126u);
        oSet.Add(1129u);
        oSet.Add(1108u);
        oSet.Add(1249u);
        oSet.Add(757u);
        oSet.Add(1243u);
        oSet.Add(1380u);
        oSet.Add(189u);
        oSet.Add(190u);
        oSet.Add(225u);
        oSet.Add(926u);
        oSet.Add(623u);
        oSet.Add(876u);
        oSet.Add(641u);
        oSet.Add(475u);
        oSet.Add(460u);
        oSet.Add(458u);
        oSet.Add(1292u);
        oSet.Add(452u);
        oSet.Add(305u);
        oSet.Add(121u);
        oSet.Add(365u);
        oSet.Add(529u);
        oSet.Add(1452u);
        oSet.Add(1272u);
        oSet.Add(395u);
        oSet.Add(493u);
        oSet.Add(760u);
        oSet.Add(457u);
        oSet.Add(1339u);
        oSet.Add(1378u);
        oSet.Add(980u);
        oSet.Add(119u);
        oSet.Add(165u);
        oSet.Add(633u);
        oSet.Add(120u);
        oSet.Add(762u);
        oSet.Add(655u);
        oSet.Add(1039u);
        oSet.Add(194u);
        oSet.Add(1283u);
        oSet.Add(1197u);
        oSet.Add(1487u);
        oSet.Add(1027u);
        oSet.Add(1078u);
        oSet.Add(636u);
        oSet.Add(448u);
        oSet.Add(162u);
        oSet.Add(122u);
        oSet.Add(784u);
        oSet.Add(776u);
        oSet.Add(409u);
        oSet.Add(466u);
        oSet.Add(714u);
        oSet.Add(611u);
        oSet.Add(587u);
        oSet.Add(593u);
        oSet.Add(588u);
        oSet.Add(1214u);
        oSet.Add(312u);
        oSet.Add(325u);
        oSet.Add(359u);
        oSet.Add(432u);
        oSet.Add(1391u);
        oSet.Add(179u);
        // 634 and 712 are PtcG2CReq templates that still belong to the receive set. 712 is
        // PtcG2CReq_SpeedHackDetector, whose template partner PtcC2GAck_SpeedHackDetector, 713, is
        // in the send set.
        oSet.Add(634u);
        oSet.Add(712u);
        oSet.Add(1440u);
        oSet.Add(1450u);
        // 927, PtcM2CAck_ApplyPK3V3Queue, begins the PtcM2C templates. Its send-side partner
        // PtcC2MReq_ApplyPK3V3Queue is 908.
        oSet.Add(927u);
        oSet.Add(1468u);
        oSet.Add(1489u);
        oSet.Add(666u);
        oSet.Add(565u);
        oSet.Add(678u);
        oSet.Add(1342u);
        oSet.Add(1351u);
        oSet.Add(891u);
        oSet.Add(617u);
        oSet.Add(362u);
        oSet.Add(472u);
        oSet.Add(1484u);
        oSet.Add(413u);
        oSet.Add(350u);
        oSet.Add(899u);
        oSet.Add(620u);
        oSet.Add(957u);
        oSet.Add(167u);
        oSet.Add(149u);
        oSet.Add(150u);
        oSet.Add(148u);
        oSet.Add(843u);
        oSet.Add(918u);
        oSet.Add(151u);
        oSet.Add(355u);
        oSet.Add(627u);
        oSet.Add(977u);
        oSet.Add(797u);
        oSet.Add(252u);
        oSet.Add(551u);
        oSet.Add(184u);
        oSet.Add(186u);
        oSet.Add(1303u);
        oSet.Add(1224u);
        oSet.Add(1225u);
        oSet.Add(756u);
        oSet.Add(1329u);
        oSet.Add(1323u);
        oSet.Add(739u);
        oSet.Add(868u);
        oSet.Add(988u);
        oSet.Add(1271u);
        oSet.Add(1164u);
        oSet.Add(446u);
        oSet.Add(900u);
        oSet.Add(301u);
        oSet.Add(1260u);
        oSet.Add(344u);
        oSet.Add(176u);
        oSet.Add(1281u);
        oSet.Add(178u);
        oSet.Add(907u);
        oSet.Add(643u);
        oSet.Add(341u);
        oSet.Add(403u);
        oSet.Add(685u);
        oSet.Add(808u);
        oSet.Add(550u);
        oSet.Add(683u);
        oSet.Add(509u);
        oSet.Add(1344u);
        oSet.Add(340u);
        oSet.Add(680u);
        oSet.Add(574u);
        oSet.Add(874u);
        oSet.Add(859u);
        oSet.Add(513u);
        oSet.Add(1362u);
        oSet.Add(298u);
        oSet.Add(461u);
        oSet.Add(862u);
        oSet.Add(865u);
        oSet.Add(648u);
        oSet.Add(818u);
        oSet.Add(266u);
        oSet.Add(273u);
        oSet.Add(292u);
        oSet.Add(294u);
        oSet.Add(573u);
        oSet.Add(790u);
        oSet.Add(864u);
        oSet.Add(269u);
        oSet.Add(570u);
        oSet.Add(559u);
        oSet.Add(919u);
        oSet.Add(720u);
        oSet.Add(462u);
        oSet.Add(1365u);
        oSet.Add(721u);
        oSet.Add(1235u);
        oSet.Add(1263u);
        oSet.Add(1265u);
        oSet.Add(507u);
        oSet.Add(401u);
        oSet.Add(259u);
        oSet.Add(249u);
        oSet.Add(260u);
        oSet.Add(256u);
        oSet.Add(264u);
        oSet.Add(265u);
        oSet.Add(255u);
        oSet.Add(257u);
        oSet.Add(258u);
        oSet.Add(253u);
        oSet.Add(191u);
        oSet.Add(698u);
        oSet.Add(348u);
        oSet.Add(653u);
        oSet.Add(664u);
        oSet.Add(1456u);
        oSet.Add(1226u);
        oSet.Add(904u);
        oSet.Add(250u);
        oSet.Add(613u);
        oSet.Add(356u);
        // 1124 is PtcM2CReq_DoLuaString, a request kept in the receive set. The template's
        // PtcC2MAck_DoLuaString, 1125, is in the send set.
        oSet.Add(1124u);
        oSet.Add(276u);
        // 431 begins the PtcM2XNtf templates, which the template prefix-split puts on the receive
        // side. The PtcR2C entries follow from 320, and the PtcX2C ones from 1068 to the last ID,
        // 267.
        oSet.Add(431u);
        oSet.Add(545u);
        oSet.Add(542u);
        oSet.Add(903u);
        oSet.Add(626u);
        oSet.Add(320u);
        oSet.Add(1089u);
        oSet.Add(798u);
        oSet.Add(118u);
        oSet.Add(138u);
        oSet.Add(115u);
        oSet.Add(1068u);
        oSet.Add(144u);
        oSet.Add(1083u);
        oSet.Add(489u);
        oSet.Add(1094u);
        oSet.Add(822u);
        oSet.Add(267u);
        // As with the send set, the result is freshly built on each call and belongs to the
        // caller.
        return oSet;
    }

    /// <summary>
    /// Returns a new SortedDictionary mapping each protocol ID to a newly constructed prototype
    /// object. Every call allocates a new instance of every listed class, so two calls never share
    /// CProtocol objects. The dictionary keeps keys ascending, so enumeration visits 109,
    /// PtcG2CNtf_FirstAccountInfo, before 115, PtcR2CNtf_Logout, even though they are listed far
    /// apart below.
    /// </summary>
    public SortedDictionary<uint, CProtocol> GetAllProtocolTemplate()
    {
        // The collection initializer calls Add for each pair, and SortedDictionary.Add throws
        // ArgumentException on a repeated key, so any new entry that reuses an existing ID makes
        // every call to this method throw. Entries are grouped by class-name prefix in
        // alphabetical order, PtcB2C through PtcX2C, and both ID sets list their IDs in this same
        // sequence. Some entries name GameCore.PtcG2CAck_ or GameCore.PtcG2CNtf_ classes while the
        // rest use global::, so the qualifier decides which namespace each class is taken from and
        // must be kept when an entry is copied.
        return new SortedDictionary<uint, CProtocol>
        {
            { 1145u, new global::PtcB2CAck_ApplyPK2V2Queue() },
            { 1175u, new global::PtcB2CAck_CreatePK2V2Team() },
            { 1081u, new global::PtcB2CAck_FindMapCopyTeam() },
            { 1217u, new global::PtcB2CAck_GetEliteMatchRankInfo() },
            { 1131u, new global::PtcB2CAck_GetHistoryRankInfo() },
            { 1181u, new global::PtcB2CAck_GetPK2V2Rank() },
            { 1180u, new global::PtcB2CAck_GetPK2V2TopRankAccountList() },
            { 1455u, new global::PtcB2CAck_InvitePK2V2Team() },
            { 1196u, new global::PtcB2CAck_KickOutPK2V2Team() },
            { 1091u, new global::PtcB2CAck_KickOutTeam() },
            { 1143u, new global::PtcB2CAck_LeavePK2V2Team() },
            { 1085u, new global::PtcB2CAck_LeaveTeam() },
            { 1202u, new global::PtcB2CAck_ReplyInvitePK2V2Team() },
            { 1096u, new global::PtcB2CAck_SelectTeamMapCopyMapID() },
            { 1103u, new global::PtcB2CAck_StartMapCopyTeam() },
            { 1370u, new global::PtcB2CNtf_ChampionBanPickReady() },
            { 1368u, new global::PtcB2CNtf_ChampionFightReady() },
            { 1472u, new global::PtcB2CNtf_Deselect2v2Hero() },
            { 1403u, new global::PtcB2CNtf_DirectLoseChampion() },
            { 1371u, new global::PtcB2CNtf_DirectWinChampion() },
            { 1320u, new global::PtcB2CNtf_EliteMatchPlayerChanged() },
            { 398u, new global::PtcB2CNtf_GetAllAccountBriefInfo() },
            { 1367u, new global::PtcB2CNtf_HeroStatus() },
            { 1433u, new global::PtcB2CNtf_PK2V2FightReady() },
            { 1449u, new global::PtcB2CNtf_PK2V2HeroList() },
            { 1435u, new global::PtcB2CNtf_PK2V2HeroStatus() },
            { 1420u, new global::PtcB2CNtf_ReadyPick2V2Hero() },
            { 1469u, new global::PtcB2CNtf_Select2V2Hero() },
            { 1363u, new global::PtcB2CNtf_StartBanHero() },
            { 1434u, new global::PtcB2CNtf_StartPick2V2Hero() },
            { 1485u, new global::PtcB2CNtf_SyncGlobalOpenBoxCount() },
            { 1098u, new global::PtcB2CReq_InviteMapCopyTeam() },
            { 1121u, new global::PtcC2BReq_ApplyPK2V2Queue() },
            { 1117u, new global::PtcC2BReq_CancelBattleState() },
            { 1174u, new global::PtcC2BReq_CreatePK2V2Team() },
            { 1471u, new global::PtcC2BReq_Deselect2V2Hero() },
            { 1116u, new global::PtcC2BReq_FindMapCopyTeam() },
            { 1305u, new global::PtcC2BReq_FollowMatch() },
            { 1461u, new global::PtcC2BReq_GetCrazyOpenBoxGlobalReward() },
            { 1216u, new global::PtcC2BReq_GetEliteMatchRankInfo() },
            { 1100u, new global::PtcC2BReq_GetFullTeamData() },
            { 1130u, new global::PtcC2BReq_GetHistoryRankInfo() },
            { 1194u, new global::PtcC2BReq_GetPK2V2Rank() },
            { 1182u, new global::PtcC2BReq_GetPK2V2TopRankAccountList() },
            { 1432u, new global::PtcC2BReq_GetPick2V2HeroStatus() },
            { 1097u, new global::PtcC2BReq_InviteMapCopyTeam() },
            { 1140u, new global::PtcC2BReq_InvitePK2V2Team() },
            { 1190u, new global::PtcC2BReq_KickOutPK2V2Team() },
            { 1090u, new global::PtcC2BReq_KickOutTeam() },
            { 1142u, new global::PtcC2BReq_LeavePK2V2Team() },
            { 1079u, new global::PtcC2BReq_LeaveTeam() },
            { 1374u, new global::PtcC2BReq_ParticipateChampion() },
            { 1087u, new global::PtcC2BReq_ReadyMapCopyTeam() },
            { 1141u, new global::PtcC2BReq_ReplyInvitePK2V2Team() },
            { 1095u, new global::PtcC2BReq_SelectTeamMapCopyMapID() },
            { 1086u, new global::PtcC2BReq_StartMapCopyTeam() },
            { 1135u, new global::PtcC2BReq_TeamReady() },
            { 1311u, new global::PtcC2BReq_WatchMatch() },
            { 713u, new global::PtcC2GAck_SpeedHackDetector() },
            { 501u, new global::PtcC2GNtf_CancelSkill() },
            { 502u, new global::PtcC2GNtf_CastSkillSection() },
            { 1127u, new global::PtcC2GNtf_NotifySceneLoadRate() },
            { 128u, new global::PtcC2GNtf_NtfGroundDelta() },
            { 690u, new global::PtcC2GNtf_SetMissionStart() },
            { 473u, new global::PtcC2GNtf_SetNotifyTag() },
            { 1332u, new global::PtcC2GNtf_ShowGemstones() },
            { 129u, new global::PtcC2GNtf_StartServerAI() },
            { 127u, new global::PtcC2GNtf_SyncUnitPosition() },
            { 703u, new global::PtcC2GNtf_UpdateOnlineRewardsTime() },
            { 788u, new global::PtcC2GReq_ActivityPackage() },
            { 454u, new global::PtcC2GReq_ActivityReceive() },
            { 992u, new global::PtcC2GReq_AddChallengeYuanBao() },
            { 606u, new global::PtcC2GReq_AutoAddKungfu() },
            { 491u, new global::PtcC2GReq_AutoEquipLevelup() },
            { 602u, new global::PtcC2GReq_AutoSkillLevelup() },
            { 878u, new global::PtcC2GReq_AwakeEquip() },
            { 880u, new global::PtcC2GReq_AwakeKungfu() },
            { 585u, new global::PtcC2GReq_BuyAttrForTowers() },
            { 463u, new global::PtcC2GReq_BuyExpMedicine() },
            { 1057u, new global::PtcC2GReq_BuyFestivalCampaign() },
            { 671u, new global::PtcC2GReq_BuyFestivalItem() },
            { 733u, new global::PtcC2GReq_BuyFestivalPackage() },
            { 1386u, new global::PtcC2GReq_BuyFlight() },
            { 1384u, new global::PtcC2GReq_BuyFlower() },
            { 560u, new global::PtcC2GReq_BuyFund() },
            { 1444u, new global::PtcC2GReq_BuyNeidan() },
            { 456u, new global::PtcC2GReq_BuyPackage() },
            { 1109u, new global::PtcC2GReq_BuyShenDiaoExtraRewardCount() },
            { 160u, new global::PtcC2GReq_BuySkillPoint() },
            { 534u, new global::PtcC2GReq_BuyVipPackage() },
            { 353u, new global::PtcC2GReq_BuyZhengBaTimes() },
            { 364u, new global::PtcC2GReq_CancelShowBonus() },
            { 912u, new global::PtcC2GReq_ChangeClothesID() },
            { 396u, new global::PtcC2GReq_ChangeEnChouType() },
            { 133u, new global::PtcC2GReq_ChangeHero() },
            { 708u, new global::PtcC2GReq_ChangeThemeShop() },
            { 434u, new global::PtcC2GReq_ChargeReward() },
            { 916u, new global::PtcC2GReq_Chat() },
            { 410u, new global::PtcC2GReq_CheckBaoBox() },
            { 154u, new global::PtcC2GReq_CheckBiaoChe() },
            { 425u, new global::PtcC2GReq_CheckBigBaoBox() },
            { 1067u, new global::PtcC2GReq_CreateMapCopyTeam() },
            { 906u, new global::PtcC2GReq_DailyShare() },
            { 494u, new global::PtcC2GReq_DayReceive() },
            { 1290u, new global::PtcC2GReq_DeleteAllMail() },
            { 170u, new global::PtcC2GReq_DeleteMail() },
            { 1198u, new global::PtcC2GReq_DemoteFriendship() },
            { 530u, new global::PtcC2GReq_DrawBoxPrize() },
            { 1220u, new global::PtcC2GReq_EliteBuyFlight() },
            { 1218u, new global::PtcC2GReq_EliteBuyFlower() },
            { 1222u, new global::PtcC2GReq_EliteGetBaoBox() },
            { 751u, new global::PtcC2GReq_EnchantSublimate() },
            { 1473u, new global::PtcC2GReq_EnterCellMap() },
            { 735u, new global::PtcC2GReq_EnterGuildBossMap() },
            { 845u, new global::PtcC2GReq_EnterGuildCampMap() },
            { 940u, new global::PtcC2GReq_EnterGuildWarMap() },
            { 139u, new global::PtcC2GReq_EnterScene() },
            { 1238u, new global::PtcC2GReq_EnterSummonBossMap() },
            { 388u, new global::PtcC2GReq_EnterTaoHua() },
            { 1002u, new global::PtcC2GReq_EquipWeapon() },
            { 852u, new global::PtcC2GReq_ExclusiveEquipChange() },
            { 866u, new global::PtcC2GReq_ExclusiveEquipLevelup() },
            { 850u, new global::PtcC2GReq_ExclusiveEquipUpgrade() },
            { 858u, new global::PtcC2GReq_ExclusiveKungfuLevelup() },
            { 673u, new global::PtcC2GReq_FestivalExchange() },
            { 478u, new global::PtcC2GReq_FinishArena() },
            { 412u, new global::PtcC2GReq_FinishRevenge() },
            { 352u, new global::PtcC2GReq_FinishZhengBa() },
            { 1375u, new global::PtcC2GReq_GambleChampion() },
            { 945u, new global::PtcC2GReq_GambleGuildWar() },
            { 562u, new global::PtcC2GReq_GetFundPrize() },
            { 1231u, new global::PtcC2GReq_GetHistoryBuyInfo() },
            { 173u, new global::PtcC2GReq_GetMailAttachment() },
            { 1256u, new global::PtcC2GReq_GetMySummonBoss() },
            { 1165u, new global::PtcC2GReq_GetPK2V2Data() },
            { 591u, new global::PtcC2GReq_GetRandomBuffList() },
            { 152u, new global::PtcC2GReq_GetRevengeTeam() },
            { 1191u, new global::PtcC2GReq_GetVipPackage() },
            { 785u, new global::PtcC2GReq_Give7DayHongBao() },
            { 536u, new global::PtcC2GReq_GiveChargePackage() },
            { 546u, new global::PtcC2GReq_GiveForeverCardPackage() },
            { 543u, new global::PtcC2GReq_GiveMonthCardPackage() },
            { 786u, new global::PtcC2GReq_GiveSpendYuanBaoFestivalPackage() },
            { 435u, new global::PtcC2GReq_GiveSumChargePackage() },
            { 1366u, new global::PtcC2GReq_Godcast() },
            { 796u, new global::PtcC2GReq_GuildBossFail() },
            { 853u, new global::PtcC2GReq_HeroAwake() },
            { 163u, new global::PtcC2GReq_HeroCalling() },
            { 772u, new global::PtcC2GReq_HeroDecompose() },
            { 524u, new global::PtcC2GReq_HeroInherit() },
            { 654u, new global::PtcC2GReq_HideVip() },
            { 1059u, new global::PtcC2GReq_HideWeapon() },
            { 851u, new global::PtcC2GReq_ItemCompound() },
            { 914u, new global::PtcC2GReq_ItemDecompose() },
            { 1082u, new global::PtcC2GReq_JoinMapCopyTeam() },
            { 667u, new global::PtcC2GReq_JumpTower() },
            { 527u, new global::PtcC2GReq_KungfuFragmentExchange() },
            { 715u, new global::PtcC2GReq_LearnYokeSkill() },
            { 729u, new global::PtcC2GReq_LevelupSuit() },
            { 192u, new global::PtcC2GReq_Lottery() },
            { 157u, new global::PtcC2GReq_NewJieBiaoTarget() },
            { 646u, new global::PtcC2GReq_OneClickEnchant() },
            { 669u, new global::PtcC2GReq_OpenFestivalItem() },
            { 423u, new global::PtcC2GReq_OpenHighTaoHua() },
            { 589u, new global::PtcC2GReq_OpenTowersStarBox() },
            { 373u, new global::PtcC2GReq_PickHuBiaoEvent() },
            { 1063u, new global::PtcC2GReq_PromoteFriendship() },
            { 303u, new global::PtcC2GReq_PurchaseArenaFightTimes() },
            { 1006u, new global::PtcC2GReq_PutOnFashion() },
            { 1210u, new global::PtcC2GReq_ReBuyTaskExp() },
            { 1208u, new global::PtcC2GReq_ReBuyTiLi() },
            { 372u, new global::PtcC2GReq_ReFreshYaBiaoData() },
            { 168u, new global::PtcC2GReq_ReadMail() },
            { 220u, new global::PtcC2GReq_RenameAccount() },
            { 418u, new global::PtcC2GReq_RequestRefreshTaohua() },
            { 306u, new global::PtcC2GReq_ResetArenaFightCD() },
            { 580u, new global::PtcC2GReq_ResetHundredsTowers() },
            { 476u, new global::PtcC2GReq_ResetSaoDang() },
            { 1013u, new global::PtcC2GReq_ReviveGuildWarHeroOutside() },
            { 774u, new global::PtcC2GReq_ReviveHero() },
            { 428u, new global::PtcC2GReq_SaoDangEnChou() },
            { 261u, new global::PtcC2GReq_SaoDangHuaShanLunJian() },
            { 1204u, new global::PtcC2GReq_SaoDangTaoHua() },
            { 700u, new global::PtcC2GReq_SaoDangTower() },
            { 496u, new global::PtcC2GReq_SaoDangWuShuang() },
            { 540u, new global::PtcC2GReq_SaveRelatedLogInfo() },
            { 584u, new global::PtcC2GReq_SaveTowersInfo() },
            { 421u, new global::PtcC2GReq_SaveTutorialInfo() },
            { 928u, new global::PtcC2GReq_SendTest() },
            { 981u, new global::PtcC2GReq_SetHeadFrame() },
            { 896u, new global::PtcC2GReq_SetPK3V3HeroID() },
            { 324u, new global::PtcC2GReq_SetRobTeam() },
            { 618u, new global::PtcC2GReq_SetTianTiHeroID() },
            { 1066u, new global::PtcC2GReq_ShenTuPo() },
            { 872u, new global::PtcC2GReq_ShowFace() },
            { 1285u, new global::PtcC2GReq_ShowSummonBossNew() },
            { 1060u, new global::PtcC2GReq_ShowWeapon() },
            { 447u, new global::PtcC2GReq_Sign() },
            { 1053u, new global::PtcC2GReq_SoulBoxTheme() },
            { 329u, new global::PtcC2GReq_StartJieBiao() },
            { 368u, new global::PtcC2GReq_StartRevenge() },
            { 1242u, new global::PtcC2GReq_StartSummonBossMap() },
            { 323u, new global::PtcC2GReq_StartYaBiao() },
            { 1494u, new global::PtcC2GReq_TakeCampWarReward() },
            { 1247u, new global::PtcC2GReq_TakeEnterSummonBossReward() },
            { 1007u, new global::PtcC2GReq_TakeOffFashion() },
            { 1239u, new global::PtcC2GReq_TakeStartSummonBossReward() },
            { 1379u, new global::PtcC2GReq_TakeSummonBossExtraReward() },
            { 1092u, new global::PtcC2GReq_TeamMapCopyHero() },
            { 609u, new global::PtcC2GReq_TiliReceive() },
            { 582u, new global::PtcC2GReq_ToTheTopTower() },
            { 1399u, new global::PtcC2GReq_TouchGodblessItem() },
            { 1003u, new global::PtcC2GReq_UnEquipWeapon() },
            { 795u, new global::PtcC2GReq_UpdateAiState() },
            { 1227u, new global::PtcC2GReq_WatchingBattleInfo() },
            { 1390u, new global::PtcC2GReq_WatchingChampionInfo() },
            { 696u, new global::PtcC2GReq_WinOneTowerLayer() },
            { 753u, new global::PtcC2GReq_ZhengBaSaoDang() },
            { 1125u, new global::PtcC2MAck_DoLuaString() },
            { 226u, new global::PtcC2MAck_FriendApplication() },
            { 280u, new global::PtcC2MAck_QueueEnterSceneConfirm() },
            { 254u, new global::PtcC2MNtf_AnswerInvite() },
            { 187u, new global::PtcC2MNtf_ChatMsgRead() },
            { 1346u, new global::PtcC2MNtf_CloseLotteryHistory() },
            { 1347u, new global::PtcC2MNtf_OpenLotteryHistory() },
            { 1313u, new global::PtcC2MNtf_SetEliteMatchAvatar() },
            { 393u, new global::PtcC2MNtf_UploadDump() },
            { 522u, new global::PtcC2MReq_AcceptApply() },
            { 228u, new global::PtcC2MReq_AddAccountToBlackList() },
            { 230u, new global::PtcC2MReq_ApplyForFriend() },
            { 308u, new global::PtcC2MReq_ApplyForFriendByName() },
            { 908u, new global::PtcC2MReq_ApplyPK3V3Queue() },
            { 815u, new global::PtcC2MReq_CancelInviteFight() },
            { 959u, new global::PtcC2MReq_ChallengeGuild() },
            { 246u, new global::PtcC2MReq_ChangeTeamLeader() },
            { 183u, new global::PtcC2MReq_Chat() },
            { 366u, new global::PtcC2MReq_CloseZhengBa() },
            { 142u, new global::PtcC2MReq_GMMessage() },
            { 248u, new global::PtcC2MReq_GetApplyList() },
            { 1483u, new global::PtcC2MReq_GetCampWarInfo() },
            { 665u, new global::PtcC2MReq_GetCurrentTowersRank() },
            { 564u, new global::PtcC2MReq_GetFundSaleNumber() },
            { 677u, new global::PtcC2MReq_GetHeroInfo() },
            { 1341u, new global::PtcC2MReq_GetHistoryRankInfo() },
            { 1350u, new global::PtcC2MReq_GetHistoryRankRewardInfo() },
            { 300u, new global::PtcC2MReq_GetMatchInfo() },
            { 727u, new global::PtcC2MReq_GetMyCollection() },
            { 1259u, new global::PtcC2MReq_GetMyInvite() },
            { 566u, new global::PtcC2MReq_GetNationalWelfare() },
            { 888u, new global::PtcC2MReq_GetPK3V3Rank() },
            { 343u, new global::PtcC2MReq_GetRankInfo() },
            { 175u, new global::PtcC2MReq_GetRankList() },
            { 1280u, new global::PtcC2MReq_GetSummonBossRecommend() },
            { 247u, new global::PtcC2MReq_GetTeamSetting() },
            { 177u, new global::PtcC2MReq_GetTheFirstRank() },
            { 614u, new global::PtcC2MReq_GetTianTiRank() },
            { 361u, new global::PtcC2MReq_GetZhengBaInfo() },
            { 442u, new global::PtcC2MReq_GroupChallengeReady() },
            { 687u, new global::PtcC2MReq_KickCollection() },
            { 244u, new global::PtcC2MReq_KickoutTeam() },
            { 123u, new global::PtcC2MReq_LeaveScene() },
            { 243u, new global::PtcC2MReq_LeaveTeam() },
            { 510u, new global::PtcC2MReq_NewbieCard() },
            { 604u, new global::PtcC2MReq_OpenDefendBossBox() },
            { 1361u, new global::PtcC2MReq_PickHero() },
            { 275u, new global::PtcC2MReq_QueueCancel() },
            { 679u, new global::PtcC2MReq_QuitCollection() },
            { 471u, new global::PtcC2MReq_ReadBattleInfo() },
            { 1269u, new global::PtcC2MReq_ReadSummonBossInvite() },
            { 1476u, new global::PtcC2MReq_RegisterGuildCamp() },
            { 533u, new global::PtcC2MReq_RejectAllApply() },
            { 532u, new global::PtcC2MReq_RejectApply() },
            { 229u, new global::PtcC2MReq_RemoveAccountFromBlackList() },
            { 227u, new global::PtcC2MReq_RemoveFriend() },
            { 241u, new global::PtcC2MReq_SendJoinTeamRequest() },
            { 242u, new global::PtcC2MReq_SendJoinTeamRequestByRoleID() },
            { 240u, new global::PtcC2MReq_SendTeamInvite() },
            { 349u, new global::PtcC2MReq_SetArenaTeam() },
            { 736u, new global::PtcC2MReq_SetGuildBossMessage() },
            { 439u, new global::PtcC2MReq_SetLeaderMessage() },
            { 722u, new global::PtcC2MReq_StopKaiFengMatch() },
            { 526u, new global::PtcC2MReq_TakeKaiFengReward() },
            { 262u, new global::PtcC2MReq_TeamChangeName() },
            { 203u, new global::PtcC2RReq_Login() },
            { 116u, new global::PtcC2RReq_Logout() },
            { 1088u, new global::PtcC2RReq_Test() },
            { 789u, new global::PtcG2CAck_ActivityPackage() },
            { 455u, new global::PtcG2CAck_ActivityReceive() },
            { 657u, new global::PtcG2CAck_AddChargeTiLi() },
            { 607u, new global::PtcG2CAck_AutoAddKungfu() },
            { 492u, new global::PtcG2CAck_AutoEquipLevelup() },
            { 603u, new global::PtcG2CAck_AutoSkillLevelup() },
            { 879u, new global::PtcG2CAck_AwakeEquip() },
            { 881u, new global::PtcG2CAck_AwakeKungfu() },
            { 586u, new global::PtcG2CAck_BuyAttrForTowers() },
            { 464u, new global::PtcG2CAck_BuyExpMedicine() },
            { 1058u, new global::PtcG2CAck_BuyFestivalCampaign() },
            { 672u, new global::PtcG2CAck_BuyFestivalItem() },
            { 755u, new global::PtcG2CAck_BuyFestivalPackage() },
            { 1387u, new global::PtcG2CAck_BuyFlight() },
            { 1385u, new global::PtcG2CAck_BuyFlower() },
            { 561u, new global::PtcG2CAck_BuyFund() },
            { 453u, new global::PtcG2CAck_BuyPackage() },
            { 1110u, new global::PtcG2CAck_BuyShenDiaoExtraRewardCount() },
            { 161u, new global::PtcG2CAck_BuySkillPoint() },
            { 535u, new global::PtcG2CAck_BuyVipPackage() },
            { 354u, new global::PtcG2CAck_BuyZhengBaTimes() },
            { 468u, new global::PtcG2CAck_CancelShowBonus() },
            { 913u, new global::PtcG2CAck_ChangeClothesID() },
            { 397u, new global::PtcG2CAck_ChangeEnChouType() },
            { 709u, new global::PtcG2CAck_ChangeThemeShop() },
            { 411u, new global::PtcG2CAck_CheckBaoBox() },
            { 155u, new global::PtcG2CAck_CheckBiaoChe() },
            { 426u, new global::PtcG2CAck_CheckBigBaoBox() },
            { 495u, new global::PtcG2CAck_DayReceive() },
            { 171u, new global::PtcG2CAck_DeleteMail() },
            { 1199u, new global::PtcG2CAck_DemoteFriendship() },
            { 531u, new global::PtcG2CAck_DrawBoxPrize() },
            { 1221u, new global::PtcG2CAck_EliteBuyFlight() },
            { 1219u, new global::PtcG2CAck_EliteBuyFlower() },
            { 1223u, new global::PtcG2CAck_EliteGetBaoBox() },
            { 752u, new GameCore.PtcG2CAck_EnchantSublimate() },
            { 389u, new global::PtcG2CAck_EnterTaoHua() },
            { 847u, new GameCore.PtcG2CAck_ExclusiveEquipChange() },
            { 867u, new GameCore.PtcG2CAck_ExclusiveEquipLevelup() },
            { 854u, new GameCore.PtcG2CAck_ExclusiveEquipUpgrade() },
            { 856u, new GameCore.PtcG2CAck_ExclusiveKungfuLevelup() },
            { 674u, new global::PtcG2CAck_FestivalExchange() },
            { 994u, new global::PtcG2CAck_GambleGuildWar() },
            { 1463u, new global::PtcG2CAck_GetCrazyOpenBoxGlobalReward() },
            { 563u, new global::PtcG2CAck_GetFundPrize() },
            { 174u, new global::PtcG2CAck_GetMailAttachment() },
            { 1166u, new global::PtcG2CAck_GetPK2V2Data() },
            { 592u, new global::PtcG2CAck_GetRandomBuffList() },
            { 375u, new global::PtcG2CAck_GetRevengeTeam() },
            { 1193u, new global::PtcG2CAck_GetVipPackage() },
            { 793u, new global::PtcG2CAck_Give7DayHongBao() },
            { 537u, new global::PtcG2CAck_GiveChargePackage() },
            { 547u, new global::PtcG2CAck_GiveForeverCardPackage() },
            { 544u, new global::PtcG2CAck_GiveMonthCardPackage() },
            { 787u, new global::PtcG2CAck_GiveSpendYuanBaoFestivalPackage() },
            { 541u, new global::PtcG2CAck_GiveSumChargePackage() },
            { 857u, new GameCore.PtcG2CAck_HeroAwake() },
            { 164u, new GameCore.PtcG2CAck_HeroCalling() },
            { 773u, new GameCore.PtcG2CAck_HeroDecompose() },
            { 525u, new GameCore.PtcG2CAck_HeroInherit() },
            { 855u, new global::PtcG2CAck_ItemCompound() },
            { 915u, new global::PtcG2CAck_ItemDecompose() },
            { 668u, new global::PtcG2CAck_JumpTower() },
            { 528u, new GameCore.PtcG2CAck_KungfuFragmentExchange() },
            { 716u, new GameCore.PtcG2CAck_LearnYokeSkill() },
            { 730u, new GameCore.PtcG2CAck_LevelupSuit() },
            { 193u, new global::PtcG2CAck_Lottery() },
            { 328u, new global::PtcG2CAck_NewJieBiaoTarget() },
            { 647u, new GameCore.PtcG2CAck_OneClickEnchant() },
            { 670u, new global::PtcG2CAck_OpenFestivalItem() },
            { 424u, new global::PtcG2CAck_OpenHighTaoHua() },
            { 590u, new global::PtcG2CAck_OpenTowersStarBox() },
            { 374u, new global::PtcG2CAck_PickHuBiaoEvent() },
            { 1064u, new GameCore.PtcG2CAck_PromoteFriendship() },
            { 304u, new global::PtcG2CAck_PurchaseArenaFightTimes() },
            { 1212u, new global::PtcG2CAck_ReBuyChargeTiLi() },
            { 1211u, new global::PtcG2CAck_ReBuyTaskExp() },
            { 1209u, new global::PtcG2CAck_ReBuyTiLi() },
            { 169u, new global::PtcG2CAck_ReadMail() },
            { 419u, new global::PtcG2CAck_RequestRefreshTaohua() },
            { 307u, new global::PtcG2CAck_ResetArenaFightCD() },
            { 581u, new global::PtcG2CAck_ResetHundredsTowers() },
            { 483u, new global::PtcG2CAck_ResetSaoDang() },
            { 429u, new global::PtcG2CAck_SaoDangEnChou() },
            { 1203u, new global::PtcG2CAck_SaoDangHuaShanLunJian() },
            { 1205u, new global::PtcG2CAck_SaoDangTaoHua() },
            { 701u, new global::PtcG2CAck_SaoDangTower() },
            { 497u, new global::PtcG2CAck_SaoDangWuShuang() },
            { 929u, new global::PtcG2CAck_SendTest() },
            { 979u, new global::PtcG2CAck_SetHeadFrame() },
            { 1115u, new global::PtcG2CAck_ShenTuPo() },
            { 499u, new global::PtcG2CAck_Sign() },
            { 1054u, new global::PtcG2CAck_SoulBoxTheme() },
            { 369u, new global::PtcG2CAck_StartRevenge() },
            { 153u, new global::PtcG2CAck_StartYaBiao() },
            { 1495u, new global::PtcG2CAck_TakeCampWarReward() },
            { 610u, new global::PtcG2CAck_TiliReceive() },
            { 583u, new global::PtcG2CAck_ToTheTopTower() },
            { 697u, new global::PtcG2CAck_WinOneTowerLayer() },
            { 754u, new global::PtcG2CAck_ZhengBaSaoDang() },
            { 407u, new global::PtcG2CNtf_AccountDianJinInfo() },
            { 414u, new global::PtcG2CNtf_AccountGuildContribution() },
            { 1020u, new GameCore.PtcG2CNtf_AddAttributeFence() },
            { 1152u, new global::PtcG2CNtf_AddCoolDownCoef() },
            { 1321u, new global::PtcG2CNtf_AddEliteMatchScore() },
            { 1298u, new global::PtcG2CNtf_AddGemstones() },
            { 1388u, new global::PtcG2CNtf_AddGodblessItems() },
            { 1029u, new global::PtcG2CNtf_AddGuildWarScore() },
            { 417u, new global::PtcG2CNtf_AddStarBaoBoxInfo() },
            { 124u, new global::PtcG2CNtf_AddUnitToScene() },
            { 639u, new global::PtcG2CNtf_AfterEnterScene() },
            { 217u, new GameCore.PtcG2CNtf_AttributeChanged() },
            { 1333u, new global::PtcG2CNtf_BattleDropInfo() },
            { 188u, new global::PtcG2CNtf_BattleDrops() },
            { 554u, new global::PtcG2CNtf_BuffDOT() },
            { 630u, new global::PtcG2CNtf_BuffImmunize() },
            { 572u, new global::PtcG2CNtf_BuffReset() },
            { 465u, new global::PtcG2CNtf_BuffStart() },
            { 553u, new global::PtcG2CNtf_BuffStop() },
            { 1383u, new global::PtcG2CNtf_BuyFlight() },
            { 181u, new global::PtcG2CNtf_BuyTiLiCountChange() },
            { 1518u, new global::PtcG2CNtf_CampHeroHp() },
            { 503u, new global::PtcG2CNtf_CastSkillBegin() },
            { 505u, new global::PtcG2CNtf_CastSkillEnd() },
            { 504u, new global::PtcG2CNtf_CastSkillSection() },
            { 1402u, new global::PtcG2CNtf_ChampionResult() },
            { 135u, new global::PtcG2CNtf_ChangeCampaignMissionStatus() },
            { 132u, new global::PtcG2CNtf_ChangeHero() },
            { 1514u, new global::PtcG2CNtf_ChargeRankInfo() },
            { 433u, new global::PtcG2CNtf_ChargeRewardChange() },
            { 917u, new global::PtcG2CNtf_Chat() },
            { 922u, new global::PtcG2CNtf_ConsumeSP() },
            { 1137u, new global::PtcG2CNtf_CoolDownChanged() },
            { 1136u, new global::PtcG2CNtf_CoolDownLeftTimeChanged() },
            { 1139u, new global::PtcG2CNtf_CoolDownSpeedChanged() },
            { 1138u, new global::PtcG2CNtf_CoolDownStarted() },
            { 131u, new global::PtcG2CNtf_CreateUnit() },
            { 989u, new global::PtcG2CNtf_DayPassed() },
            { 555u, new global::PtcG2CNtf_DebugPosition() },
            { 1299u, new global::PtcG2CNtf_DelGemstones() },
            { 1389u, new global::PtcG2CNtf_DelGodblessItems() },
            { 1291u, new global::PtcG2CNtf_DeleteAllMail() },
            { 172u, new global::PtcG2CNtf_DeleteMail() },
            { 552u, new global::PtcG2CNtf_DianJinLevelUp() },
            { 695u, new global::PtcG2CNtf_DisplayTowersLayerPrize() },
            { 1248u, new global::PtcG2CNtf_EliteBuyFlight() },
            { 1240u, new global::PtcG2CNtf_EnterSummonBossMap() },
            { 1107u, new GameCore.PtcG2CNtf_FactionChanged() },
            { 612u, new global::PtcG2CNtf_FinishOnlineScene() },
            { 109u, new global::PtcG2CNtf_FirstAccountInfo() },
            { 1352u, new global::PtcG2CNtf_FreeShenDiaoMapSaoDangCount() },
            { 1376u, new global::PtcG2CNtf_GambleChampion() },
            { 1441u, new global::PtcG2CNtf_GameOver() },
            { 1257u, new global::PtcG2CNtf_GetMySummonBoss() },
            { 568u, new global::PtcG2CNtf_GetNationalWelfare() },
            { 1443u, new global::PtcG2CNtf_GiveNeidan() },
            { 180u, new global::PtcG2CNtf_GoldChange() },
            { 819u, new global::PtcG2CNtf_GotExtraGuildContribution() },
            { 556u, new global::PtcG2CNtf_HealUnit() },
            { 1206u, new global::PtcG2CNtf_HistoryBuyInfo() },
            { 158u, new global::PtcG2CNtf_ItemChange() },
            { 909u, new GameCore.PtcG2CNtf_KillUnit() },
            { 640u, new global::PtcG2CNtf_MapSkill() },
            { 1277u, new global::PtcG2CNtf_MySummonBossInfo() },
            { 1442u, new global::PtcG2CNtf_OneGameOver() },
            { 1437u, new global::PtcG2CNtf_OneGameResult() },
            { 705u, new global::PtcG2CNtf_OnlineRewardsDayPassed() },
            { 1467u, new global::PtcG2CNtf_OpenDailyPayRewardActivity() },
            { 477u, new global::PtcG2CNtf_OpenNewFeature() },
            { 1195u, new global::PtcG2CNtf_PK2V2Result() },
            { 924u, new global::PtcG2CNtf_PK3V3BattleScore() },
            { 925u, new global::PtcG2CNtf_PK3V3RewardCountInfo() },
            { 884u, new global::PtcG2CNtf_PK3V3SeasonResult() },
            { 182u, new global::PtcG2CNtf_PlayerExpChange() },
            { 1077u, new global::PtcG2CNtf_PlayerShenExpChange() },
            { 1331u, new global::PtcG2CNtf_QueueTeamInfo() },
            { 469u, new global::PtcG2CNtf_ReInit() },
            { 1022u, new global::PtcG2CNtf_RemoveAttributeFence() },
            { 1023u, new global::PtcG2CNtf_RemoveAttributeFenceAt() },
            { 1163u, new global::PtcG2CNtf_RemoveCoolDownCoef() },
            { 125u, new global::PtcG2CNtf_RemoveUnitFromScene() },
            { 490u, new global::PtcG2CNtf_RenameCountChange() },
            { 1201u, new global::PtcG2CNtf_ResetSkillLevel() },
            { 1014u, new global::PtcG2CNtf_ReviveGuildWarHeroOutside() },
            { 775u, new global::PtcG2CNtf_ReviveUnit() },
            { 642u, new global::PtcG2CNtf_ScaleUnit() },
            { 1021u, new global::PtcG2CNtf_SetAttributeFence() },
            { 794u, new global::PtcG2CNtf_SetSceneKeepTime() },
            { 484u, new global::PtcG2CNtf_SetStarBaoBoxCanOpen() },
            { 1111u, new global::PtcG2CNtf_ShenDiaoExtraRewardCount() },
            { 1106u, new global::PtcG2CNtf_ShenDiaoResult() },
            { 1112u, new global::PtcG2CNtf_ShenDiaoRewardCount() },
            { 319u, new global::PtcG2CNtf_ShopListChange() },
            { 719u, new global::PtcG2CNtf_ShowDialog() },
            { 873u, new global::PtcG2CNtf_ShowFace() },
            { 1286u, new global::PtcG2CNtf_ShowSummonBossNew() },
            { 1040u, new global::PtcG2CNtf_SkillLevelUp() },
            { 520u, new global::PtcG2CNtf_SpChanged() },
            { 783u, new global::PtcG2CNtf_StartAfraid() },
            { 1167u, new global::PtcG2CNtf_StartAttack() },
            { 336u, new global::PtcG2CNtf_StartJieBiao() },
            { 1439u, new global::PtcG2CNtf_StartNewOneGame() },
            { 1128u, new global::PtcG2CNtf_StartScene() },
            { 1244u, new global::PtcG2CNtf_StartSummonBossMap() },
            { 159u, new global::PtcG2CNtf_SuitAttrChange() },
            { 130u, new global::PtcG2CNtf_SyncAllUnitInfo() },
            { 651u, new global::PtcG2CNtf_SyncRegionClear() },
            { 650u, new global::PtcG2CNtf_SyncSceneProgress() },
            { 1438u, new global::PtcG2CNtf_SyncTeamWinGameCount() },
            { 126u, new global::PtcG2CNtf_SyncUnitPosition() },
            { 1129u, new global::PtcG2CNtf_SyncWaitStartSceneInfo() },
            { 1108u, new global::PtcG2CNtf_SystemMsg() },
            { 1249u, new global::PtcG2CNtf_TakeEnterSummonBossReward() },
            { 757u, new global::PtcG2CNtf_TakeGuildBossReward() },
            { 1243u, new global::PtcG2CNtf_TakeStartSummonBossReward() },
            { 1380u, new global::PtcG2CNtf_TakeSummonBossExtraReward() },
            { 189u, new global::PtcG2CNtf_TaskDataChange() },
            { 190u, new global::PtcG2CNtf_TaskStateChange() },
            { 225u, new global::PtcG2CNtf_TiLiChange() },
            { 926u, new global::PtcG2CNtf_TianTiRewardCountInfo() },
            { 623u, new global::PtcG2CNtf_TianTiSeasonResult() },
            { 876u, new global::PtcG2CNtf_TotalDamage() },
            { 641u, new global::PtcG2CNtf_UnMapSkill() },
            { 475u, new global::PtcG2CNtf_UnitStatusChanged() },
            { 460u, new global::PtcG2CNtf_UpdateAbsoluteDayFromCreate() },
            { 458u, new global::PtcG2CNtf_UpdateActivityInfo() },
            { 1292u, new global::PtcG2CNtf_UpdateAcupointInfo() },
            { 452u, new global::PtcG2CNtf_UpdateAiState() },
            { 305u, new global::PtcG2CNtf_UpdateArenaData() },
            { 121u, new global::PtcG2CNtf_UpdateBattleLevel() },
            { 365u, new global::PtcG2CNtf_UpdateBonusYuanbao() },
            { 529u, new global::PtcG2CNtf_UpdateBoxActivity() },
            { 1452u, new global::PtcG2CNtf_UpdateBreakThrough() },
            { 1272u, new global::PtcG2CNtf_UpdateEliteMatchHPPercent() },
            { 395u, new global::PtcG2CNtf_UpdateEnChouInfo() },
            { 493u, new global::PtcG2CNtf_UpdateEquipInfo() },
            { 760u, new global::PtcG2CNtf_UpdateFestivalPackageCount() },
            { 457u, new global::PtcG2CNtf_UpdateFirstLogin() },
            { 1339u, new global::PtcG2CNtf_UpdateGemstones() },
            { 1378u, new global::PtcG2CNtf_UpdateGodcast() },
            { 980u, new global::PtcG2CNtf_UpdateHeadFrameInfo() },
            { 119u, new global::PtcG2CNtf_UpdateHero() },
            { 165u, new global::PtcG2CNtf_UpdateHeroLevel() },
            { 633u, new global::PtcG2CNtf_UpdateHeroList() },
            { 120u, new global::PtcG2CNtf_UpdateHeroTeam() },
            { 762u, new global::PtcG2CNtf_UpdateKungfuExchangeValue() },
            { 655u, new global::PtcG2CNtf_UpdateLastOpenShop() },
            { 1039u, new global::PtcG2CNtf_UpdateLastVipWeekPackageTime() },
            { 194u, new global::PtcG2CNtf_UpdateLotteryInfo() },
            { 1283u, new global::PtcG2CNtf_UpdateMilitaryLevel() },
            { 1197u, new global::PtcG2CNtf_UpdatePK2V2Data() },
            { 1487u, new global::PtcG2CNtf_UpdatePK2V2TokenCount() },
            { 1027u, new global::PtcG2CNtf_UpdatePlayDropZhuanPanInfo() },
            { 1078u, new global::PtcG2CNtf_UpdateShenLevel() },
            { 636u, new global::PtcG2CNtf_UpdateShopAutoRefresh() },
            { 448u, new global::PtcG2CNtf_UpdateSignInfo() },
            { 162u, new global::PtcG2CNtf_UpdateSkillLevel() },
            { 122u, new global::PtcG2CNtf_UpdateSkillPoint() },
            { 784u, new global::PtcG2CNtf_UpdateSpendYuanBaoRecord() },
            { 776u, new global::PtcG2CNtf_UpdateStartServerDay() },
            { 409u, new global::PtcG2CNtf_UpdateTaoHuaData() },
            { 466u, new global::PtcG2CNtf_UpdateTaskList() },
            { 714u, new global::PtcG2CNtf_UpdateThemeShopID() },
            { 611u, new global::PtcG2CNtf_UpdateTimeReceive() },
            { 587u, new global::PtcG2CNtf_UpdateTowersInfo() },
            { 593u, new global::PtcG2CNtf_UpdateTowersInfoDayPass() },
            { 588u, new global::PtcG2CNtf_UpdateTowersLayer() },
            { 1214u, new global::PtcG2CNtf_UpdateWatchingBattleInfo() },
            { 312u, new global::PtcG2CNtf_UpdateWuShuangInfo() },
            { 325u, new global::PtcG2CNtf_UpdateYaBiaoData() },
            { 359u, new global::PtcG2CNtf_UpdateZhengBaDayBuyTimes() },
            { 432u, new global::PtcG2CNtf_VIPLevelChange() },
            { 1391u, new global::PtcG2CNtf_WatchingChampionInfo() },
            { 179u, new global::PtcG2CNtf_YuanBaoChange() },
            { 634u, new global::PtcG2CReq_CastSkill() },
            { 712u, new global::PtcG2CReq_SpeedHackDetector() },
            { 1440u, new global::PtcG2CReq_StartCountDown() },
            { 1450u, new global::PtcG2CReq_UpdateTiliWeekCardEndTime() },
            { 927u, new global::PtcM2CAck_ApplyPK3V3Queue() },
            { 1468u, new global::PtcM2CAck_EnterCellMap() },
            { 1489u, new global::PtcM2CAck_GetCampWarInfo() },
            { 666u, new global::PtcM2CAck_GetCurrentTowersRank() },
            { 565u, new global::PtcM2CAck_GetFundSaleNumber() },
            { 678u, new global::PtcM2CAck_GetHeroInfo() },
            { 1342u, new global::PtcM2CAck_GetHistoryRankInfo() },
            { 1351u, new global::PtcM2CAck_GetHistoryRankRewardInfo() },
            { 891u, new global::PtcM2CAck_GetPK3V3Rank() },
            { 617u, new global::PtcM2CAck_GetTianTiRank() },
            { 362u, new global::PtcM2CAck_GetZhengBaInfo() },
            { 472u, new global::PtcM2CAck_ReadBattleInfo() },
            { 1484u, new global::PtcM2CAck_RegisterGuildCamp() },
            { 413u, new global::PtcM2CAck_RemoveFriend() },
            { 350u, new global::PtcM2CAck_SetArenaTeam() },
            { 899u, new global::PtcM2CAck_SetPK3V3HeroID() },
            { 620u, new global::PtcM2CAck_SetTianTiHeroID() },
            { 957u, new global::PtcM2CNtf_AddChallengeYuanBao() },
            { 167u, new global::PtcM2CNtf_AddMail() },
            { 149u, new global::PtcM2CNtf_AfterAckFriendApplication() },
            { 150u, new global::PtcM2CNtf_AfterAddBlackList() },
            { 148u, new global::PtcM2CNtf_AfterApplyForFriend() },
            { 843u, new global::PtcM2CNtf_AnswerQuestionFinished() },
            { 918u, new global::PtcM2CNtf_AnswerQuestionResult() },
            { 151u, new global::PtcM2CNtf_AppliedForFriend() },
            { 355u, new global::PtcM2CNtf_AttackBoss() },
            { 627u, new global::PtcM2CNtf_CanTakeConstructReward() },
            { 977u, new global::PtcM2CNtf_ChallengeGuild() },
            { 797u, new global::PtcM2CNtf_ChangeExteralVipChargeRmb() },
            { 252u, new global::PtcM2CNtf_ChangeTeamLeader() },
            { 551u, new global::PtcM2CNtf_ChargeSuccess() },
            { 184u, new global::PtcM2CNtf_Chat() },
            { 186u, new global::PtcM2CNtf_ChatList() },
            { 1303u, new global::PtcM2CNtf_ChooseEliteTitle() },
            { 1224u, new global::PtcM2CNtf_ClearLevelGoods() },
            { 1225u, new global::PtcM2CNtf_ClearShenLevelGoods() },
            { 756u, new global::PtcM2CNtf_DeleteMail() },
            { 1329u, new global::PtcM2CNtf_EliteMatchDivisionMap() },
            { 1323u, new global::PtcM2CNtf_EliteMatchSeason() },
            { 739u, new global::PtcM2CNtf_EnterGuildBossMap() },
            { 868u, new global::PtcM2CNtf_EnterGuildCampMap() },
            { 988u, new global::PtcM2CNtf_EnterGuildWarMap() },
            { 1271u, new global::PtcM2CNtf_FinishSummonBoss() },
            { 1164u, new global::PtcM2CNtf_FirstChargeInfo() },
            { 446u, new global::PtcM2CNtf_ForbidTalk() },
            { 900u, new global::PtcM2CNtf_ForbidTalkByPlayer() },
            { 301u, new global::PtcM2CNtf_GetMatchInfo() },
            { 1260u, new global::PtcM2CNtf_GetMyInvite() },
            { 344u, new global::PtcM2CNtf_GetRankInfo() },
            { 176u, new global::PtcM2CNtf_GetRankList() },
            { 1281u, new global::PtcM2CNtf_GetSummonBossRecommend() },
            { 178u, new global::PtcM2CNtf_GetTheFirstRank() },
            { 907u, new global::PtcM2CNtf_GrabRedPacket() },
            { 643u, new global::PtcM2CNtf_GuildApplierData() },
            { 341u, new global::PtcM2CNtf_GuildRequeue() },
            { 403u, new global::PtcM2CNtf_HasGuild() },
            { 685u, new global::PtcM2CNtf_InviteCollectionMember() },
            { 808u, new global::PtcM2CNtf_InviteFight() },
            { 550u, new global::PtcM2CNtf_LastChargeTiliTime() },
            { 683u, new global::PtcM2CNtf_LeaveCollection() },
            { 509u, new global::PtcM2CNtf_LeaveScene() },
            { 1344u, new global::PtcM2CNtf_LotteryHistory() },
            { 340u, new global::PtcM2CNtf_MatchedQueueCancel() },
            { 680u, new global::PtcM2CNtf_MyCollection() },
            { 574u, new global::PtcM2CNtf_MyGroup() },
            { 874u, new global::PtcM2CNtf_NewQuestion() },
            { 859u, new global::PtcM2CNtf_NewRedPacket() },
            { 513u, new global::PtcM2CNtf_NewbieCard() },
            { 1362u, new global::PtcM2CNtf_PickHero() },
            { 298u, new global::PtcM2CNtf_QueueConfirmInfo() },
            { 461u, new global::PtcM2CNtf_QueueOrder() },
            { 862u, new global::PtcM2CNtf_RedPacketChange() },
            { 865u, new global::PtcM2CNtf_RedPacketFinished() },
            { 648u, new global::PtcM2CNtf_RefuseApplyGuild() },
            { 818u, new global::PtcM2CNtf_RefuseFight() },
            { 266u, new global::PtcM2CNtf_RemoveTeamApply() },
            { 273u, new global::PtcM2CNtf_ReturnLocalSever() },
            { 292u, new global::PtcM2CNtf_RoleJoinQueue() },
            { 294u, new global::PtcM2CNtf_RoleLeaveQueue() },
            { 573u, new global::PtcM2CNtf_SetCustomVariable() },
            { 790u, new global::PtcM2CNtf_SetLeaveGuildToday() },
            { 864u, new global::PtcM2CNtf_StartAnswerQuestion() },
            { 269u, new global::PtcM2CNtf_StartCrossSever() },
            { 570u, new global::PtcM2CNtf_StartDefendInvite() },
            { 559u, new global::PtcM2CNtf_StartGroupInvite() },
            { 919u, new global::PtcM2CNtf_StartGuildBoss() },
            { 720u, new global::PtcM2CNtf_StartKaiFengMatch() },
            { 462u, new global::PtcM2CNtf_StartNewServer() },
            { 1365u, new global::PtcM2CNtf_StartPickHero() },
            { 721u, new global::PtcM2CNtf_StopKaiFengMatch() },
            { 1235u, new global::PtcM2CNtf_SubChargeFen() },
            { 1263u, new global::PtcM2CNtf_SummonBossInvite() },
            { 1265u, new global::PtcM2CNtf_SummonBossWin() },
            { 507u, new global::PtcM2CNtf_SyncAccountInfo() },
            { 401u, new global::PtcM2CNtf_SystemMsg() },
            { 259u, new global::PtcM2CNtf_TeamApplyList() },
            { 249u, new global::PtcM2CNtf_TeamChangeName() },
            { 260u, new global::PtcM2CNtf_TeamConfig() },
            { 256u, new global::PtcM2CNtf_TeamFullData() },
            { 264u, new global::PtcM2CNtf_TeamInviteFailReason() },
            { 265u, new global::PtcM2CNtf_TeamJoinFailReason() },
            { 255u, new global::PtcM2CNtf_TeamMemberJoin() },
            { 257u, new global::PtcM2CNtf_TeamMemberLeave() },
            { 258u, new global::PtcM2CNtf_TeamNewApplication() },
            { 253u, new global::PtcM2CNtf_TeamSendInvite() },
            { 191u, new global::PtcM2CNtf_UpdateAccountName() },
            { 698u, new global::PtcM2CNtf_UpdateAllBossInfo() },
            { 348u, new global::PtcM2CNtf_UpdateArenaRankInfo() },
            { 653u, new global::PtcM2CNtf_UpdateAttackBoss() },
            { 664u, new global::PtcM2CNtf_UpdateFundNumber() },
            { 1456u, new global::PtcM2CNtf_UpdateLastAttackRewardCount() },
            { 1226u, new global::PtcM2CNtf_UpdateMoneyGift() },
            { 904u, new global::PtcM2CNtf_UpdatePK3V3Season() },
            { 250u, new global::PtcM2CNtf_UpdateTeamMember() },
            { 613u, new global::PtcM2CNtf_UpdateTianTiSeason() },
            { 356u, new global::PtcM2CNtf_UpdateZhengBaData() },
            { 1124u, new global::PtcM2CReq_DoLuaString() },
            { 276u, new global::PtcM2CReq_QueueEnterSceneConfirm() },
            { 431u, new global::PtcM2XNtf_ChargeLog() },
            { 545u, new global::PtcM2XNtf_ForeverCardInfo() },
            { 542u, new global::PtcM2XNtf_MonthCardInfo() },
            { 903u, new global::PtcM2XNtf_PK3V3InfoChange() },
            { 626u, new global::PtcM2XNtf_TianTiInfoChange() },
            { 320u, new global::PtcR2CAck_Login() },
            { 1089u, new global::PtcR2CAck_Test() },
            { 798u, new global::PtcR2CNtf_Chat() },
            { 118u, new global::PtcR2CNtf_EnterScene() },
            { 138u, new global::PtcR2CNtf_LeaveScene() },
            { 115u, new global::PtcR2CNtf_Logout() },
            { 1068u, new global::PtcX2CAck_CreateMapCopyTeam() },
            { 144u, new global::PtcX2CAck_GMMessage() },
            { 1083u, new global::PtcX2CAck_JoinMapCopyTeam() },
            { 489u, new global::PtcX2CAck_RenameAccount() },
            { 1094u, new global::PtcX2CAck_TeamMapCopyHero() },
            { 822u, new global::PtcX2CNtf_DebugErrorMessage() },
            { 267u, new global::PtcX2CNtf_ErrorMessage() }
        };
    }

    /// <summary>
    /// Builds a new SortedDictionary of newly constructed CRpc prototypes per call, keyed by RPC
    /// ID. Every key here is also added, in this listing order, to GetSendProtocolInfo, so changing
    /// this list without changing that one puts them out of step.
    /// </summary>
    public SortedDictionary<uint, CRpc> GetAllRpcTemplate()
    {
        // A repeated key here also raises ArgumentException when the method runs. Entries are
        // grouped RpcC2B, then RpcC2G, then RpcC2M, and each group is alphabetical by name.
        return new SortedDictionary<uint, CRpc>
        {
            { 1314u, new global::RpcC2BReq_AddEliteMatchPlayer() },
            { 1358u, new global::RpcC2BReq_BanHero() },
            { 1504u, new global::RpcC2BReq_ChargeRankList() },
            { 1509u, new global::RpcC2BReq_ChargeRankTop3() },
            { 1306u, new global::RpcC2BReq_DivisionInfo() },
            { 1322u, new global::RpcC2BReq_EliteMatchHistory() },
            { 1319u, new global::RpcC2BReq_EliteMatchPlayers() },
            { 1310u, new global::RpcC2BReq_EliteMatchStatus() },
            { 893u, new global::RpcC2BReq_GetAllServerPK3V3TopAccount() },
            { 629u, new global::RpcC2BReq_GetAllServerTianTiTopAccount() },
            { 1360u, new global::RpcC2BReq_GetBanPickStatus() },
            { 1503u, new global::RpcC2BReq_GetCampWarRank() },
            { 1065u, new global::RpcC2BReq_GetChallengeGuild() },
            { 958u, new global::RpcC2BReq_GetChallengeYuanBao() },
            { 1405u, new global::RpcC2BReq_GetChampionCandidate() },
            { 1409u, new global::RpcC2BReq_GetChampionHeroList() },
            { 1397u, new global::RpcC2BReq_GetChampionHistory() },
            { 1357u, new global::RpcC2BReq_GetChampionOpponent() },
            { 1398u, new global::RpcC2BReq_GetChampionRecord() },
            { 1457u, new global::RpcC2BReq_GetCrazyOpenBoxInfo() },
            { 1356u, new global::RpcC2BReq_GetEliminationInfo() },
            { 1009u, new global::RpcC2BReq_GetGuildFightingGradeRank() },
            { 1056u, new global::RpcC2BReq_GetGuildWarAccountList() },
            { 1340u, new global::RpcC2BReq_GetGuildWarHistory() },
            { 1011u, new global::RpcC2BReq_GetGuildWarInfo() },
            { 1001u, new global::RpcC2BReq_GetGuildWarRank() },
            { 985u, new global::RpcC2BReq_GetGuildWarResult() },
            { 986u, new global::RpcC2BReq_GetGuildWarStatus() },
            { 1255u, new global::RpcC2BReq_GetSummonBossDamage() },
            { 975u, new global::RpcC2BReq_IsGuildWarFighting() },
            { 1448u, new global::RpcC2BReq_MoveHero() },
            { 1436u, new global::RpcC2BReq_Pick2V2Hero() },
            { 1315u, new global::RpcC2BReq_RemoveEliteMatchPlayer() },
            { 1470u, new global::RpcC2BReq_Select2V2Hero() },
            { 1394u, new global::RpcC2BReq_WatchChampion() },
            { 1228u, new global::RpcC2GReq_AwardBreakThough() },
            { 1200u, new global::RpcC2GReq_BreakThough() },
            { 1502u, new global::RpcC2GReq_BuyCampWarReviveTimes() },
            { 723u, new global::RpcC2GReq_BuyLevelReward() },
            { 1293u, new global::RpcC2GReq_BuySummonBossEnterCount() },
            { 1294u, new global::RpcC2GReq_BuySummonBossStartCount() },
            { 216u, new global::RpcC2GReq_BuyTiLi() },
            { 1038u, new global::RpcC2GReq_BuyVipWeekPackage() },
            { 1466u, new global::RpcC2GReq_CampWarReviveHero() },
            { 500u, new global::RpcC2GReq_CastSkillBegin() },
            { 1505u, new global::RpcC2GReq_ChargeRankAward() },
            { 1513u, new global::RpcC2GReq_CollateralsExChangeItem() },
            { 1512u, new global::RpcC2GReq_CollateralsUp() },
            { 1459u, new global::RpcC2GReq_CrazyOpenBoxOpenBox() },
            { 406u, new global::RpcC2GReq_DianJin() },
            { 422u, new global::RpcC2GReq_DoEnchant() },
            { 218u, new global::RpcC2GReq_DrawTaskPrize() },
            { 212u, new global::RpcC2GReq_EquipLevelup() },
            { 213u, new global::RpcC2GReq_EquipRefining() },
            { 1297u, new global::RpcC2GReq_ExtractGemstone() },
            { 1008u, new global::RpcC2GReq_FashionCompound() },
            { 134u, new global::RpcC2GReq_FinishScene() },
            { 1458u, new global::RpcC2GReq_GetCrazyOpenBoxInfo() },
            { 1465u, new global::RpcC2GReq_GetDailyPayReward() },
            { 1464u, new global::RpcC2GReq_GetDailyPayRewardInfo() },
            { 910u, new global::RpcC2GReq_GetDefendKaiFengDamage() },
            { 694u, new global::RpcC2GReq_GetDefendKaiFengFinalReward() },
            { 693u, new global::RpcC2GReq_GetDefendKaiFengInfo() },
            { 692u, new global::RpcC2GReq_GetDefendKaiFengSpecialReward() },
            { 748u, new global::RpcC2GReq_GetGuildBossHeroList() },
            { 998u, new global::RpcC2GReq_GetGuildWarReport() },
            { 1382u, new global::RpcC2GReq_GetMaxMilitaryLevel() },
            { 704u, new global::RpcC2GReq_GetOnlineRewards() },
            { 1274u, new global::RpcC2GReq_GetSummonBossTopDamage() },
            { 1451u, new global::RpcC2GReq_GetTiliWeekCardTili() },
            { 820u, new global::RpcC2GReq_GetUnlockFeatureRewards() },
            { 1392u, new global::RpcC2GReq_Godbless() },
            { 214u, new global::RpcC2GReq_HeroEvolution() },
            { 211u, new global::RpcC2GReq_HeroLevelup() },
            { 1296u, new global::RpcC2GReq_InlayGemstone() },
            { 204u, new global::RpcC2GReq_ItemBag() },
            { 210u, new global::RpcC2GReq_KungfuCompound() },
            { 209u, new global::RpcC2GReq_KungfuLevelup() },
            { 208u, new global::RpcC2GReq_LearnKungfu() },
            { 1288u, new global::RpcC2GReq_LevelUpAcupoint() },
            { 1309u, new global::RpcC2GReq_LockGemstone() },
            { 420u, new global::RpcC2GReq_MeridianUp() },
            { 1134u, new global::RpcC2GReq_NeidanHoleChange() },
            { 1447u, new global::RpcC2GReq_NeidanHoleRefine() },
            { 1445u, new global::RpcC2GReq_NeidanLevelUp() },
            { 1446u, new global::RpcC2GReq_NeidanVeinUp() },
            { 205u, new global::RpcC2GReq_OpenShop() },
            { 416u, new global::RpcC2GReq_OpenStarBaoBox() },
            { 645u, new global::RpcC2GReq_Ping() },
            { 1026u, new global::RpcC2GReq_PlayDropZhuanPan() },
            { 290u, new global::RpcC2GReq_QueueApply() },
            { 1289u, new global::RpcC2GReq_RecycleAcupoint() },
            { 1393u, new global::RpcC2GReq_RefreshGodbless() },
            { 207u, new global::RpcC2GReq_RefreshShop() },
            { 405u, new global::RpcC2GReq_SaoDang() },
            { 206u, new global::RpcC2GReq_ShopBuyItem() },
            { 215u, new global::RpcC2GReq_SkillLevelup() },
            { 1338u, new global::RpcC2GReq_SwitchFestivalLotteryTheme() },
            { 1287u, new global::RpcC2GReq_UnlockAcupoint() },
            { 1330u, new global::RpcC2GReq_UnlockGemstone() },
            { 1037u, new global::RpcC2GReq_WeaponBreakThrough() },
            { 1123u, new global::RpcC2GReq_WeaponCalcDecompose() },
            { 1004u, new global::RpcC2GReq_WeaponCompound() },
            { 1120u, new global::RpcC2GReq_WeaponDecompose() },
            { 1005u, new global::RpcC2GReq_WeaponLevelup() },
            { 380u, new global::RpcC2MAck_ApplyForguild() },
            { 557u, new global::RpcC2MNtf_AnswerGroupInvite() },
            { 983u, new global::RpcC2MReq_AddGuildWarRewardAmount() },
            { 686u, new global::RpcC2MReq_AnswerCollection() },
            { 816u, new global::RpcC2MReq_AnswerFight() },
            { 869u, new global::RpcC2MReq_AnswerQuestion() },
            { 379u, new global::RpcC2MReq_ApplyForGuild() },
            { 313u, new global::RpcC2MReq_BlockChannel() },
            { 314u, new global::RpcC2MReq_BlockVoice() },
            { 384u, new global::RpcC2MReq_ChangeGuildMemberTitle() },
            { 390u, new global::RpcC2MReq_ChangeGuildNotice() },
            { 387u, new global::RpcC2MReq_ChangeGuildSetting() },
            { 1302u, new global::RpcC2MReq_ChooseEliteTitle() },
            { 688u, new global::RpcC2MReq_CreateCollection() },
            { 575u, new global::RpcC2MReq_CreateGroup() },
            { 315u, new global::RpcC2MReq_CreateGuild() },
            { 682u, new global::RpcC2MReq_DefendKaiFengMatch() },
            { 725u, new global::RpcC2MReq_Define() },
            { 386u, new global::RpcC2MReq_DismissGuild() },
            { 224u, new global::RpcC2MReq_FindGMInfo() },
            { 699u, new global::RpcC2MReq_ForbidTalk() },
            { 841u, new global::RpcC2MReq_GetAnswerQuestionRankList() },
            { 309u, new global::RpcC2MReq_GetAppliers() },
            { 310u, new global::RpcC2MReq_GetBlackAccounts() },
            { 427u, new global::RpcC2MReq_GetChargeSn() },
            { 691u, new global::RpcC2MReq_GetCollectionDetail() },
            { 681u, new global::RpcC2MReq_GetCollectionList() },
            { 1308u, new global::RpcC2MReq_GetEliteMatchQualifiers() },
            { 231u, new global::RpcC2MReq_GetFriends() },
            { 576u, new global::RpcC2MReq_GetGroupInfo() },
            { 577u, new global::RpcC2MReq_GetGroupList() },
            { 923u, new global::RpcC2MReq_GetGuildActivityInfo() },
            { 402u, new global::RpcC2MReq_GetGuildApplierList() },
            { 738u, new global::RpcC2MReq_GetGuildBossDetail() },
            { 741u, new global::RpcC2MReq_GetGuildBossRankList() },
            { 742u, new global::RpcC2MReq_GetGuildBossStatus() },
            { 740u, new global::RpcC2MReq_GetGuildBossTopRank() },
            { 451u, new global::RpcC2MReq_GetGuildConstructData() },
            { 404u, new global::RpcC2MReq_GetGuildForApplyDataByName() },
            { 378u, new global::RpcC2MReq_GetGuildListForApply() },
            { 392u, new global::RpcC2MReq_GetGuildMsgList() },
            { 467u, new global::RpcC2MReq_GetGuildOfAccount() },
            { 445u, new global::RpcC2MReq_GetGuildRankFullData() },
            { 578u, new global::RpcC2MReq_GetInviteList() },
            { 892u, new global::RpcC2MReq_GetLocalServerPK3V3TopAccount() },
            { 459u, new global::RpcC2MReq_GetLocalServerTianTiTopAccount() },
            { 579u, new global::RpcC2MReq_GetMyGroup() },
            { 383u, new global::RpcC2MReq_GetMyGuild() },
            { 297u, new global::RpcC2MReq_GetQueueList() },
            { 311u, new global::RpcC2MReq_GetRecommandFriends() },
            { 911u, new global::RpcC2MReq_GetRedPacketRank() },
            { 875u, new global::RpcC2MReq_GetStrangerList() },
            { 848u, new global::RpcC2MReq_GiveRedPacket() },
            { 849u, new global::RpcC2MReq_GrabRedPacket() },
            { 595u, new global::RpcC2MReq_GroupChallenge() },
            { 596u, new global::RpcC2MReq_GroupSetting() },
            { 436u, new global::RpcC2MReq_GuildConstruct() },
            { 684u, new global::RpcC2MReq_InviteCollectionMember() },
            { 804u, new global::RpcC2MReq_InviteFight() },
            { 689u, new global::RpcC2MReq_JoinCollection() },
            { 597u, new global::RpcC2MReq_JoinGroup() },
            { 381u, new global::RpcC2MReq_KickoutGuildMember() },
            { 382u, new global::RpcC2MReq_LeaveGuild() },
            { 1304u, new global::RpcC2MReq_PayRespect() },
            { 263u, new global::RpcC2MReq_QueryTeam() },
            { 289u, new global::RpcC2MReq_QueueCancel() },
            { 1307u, new global::RpcC2MReq_RegisterEliteMatch() },
            { 1018u, new global::RpcC2MReq_RenameGuild() },
            { 702u, new global::RpcC2MReq_SendMailToMember() },
            { 598u, new global::RpcC2MReq_SetDefendHero() },
            { 221u, new global::RpcC2MReq_SetHeadImageID() },
            { 222u, new global::RpcC2MReq_SetSex() },
            { 599u, new global::RpcC2MReq_SingleChallenge() },
            { 844u, new global::RpcC2MReq_StartAnswerQuestion() },
            { 569u, new global::RpcC2MReq_StartDefendInvite() },
            { 558u, new global::RpcC2MReq_StartGroupInvite() },
            { 920u, new global::RpcC2MReq_StartGuildBoss() },
            { 984u, new global::RpcC2MReq_SubGuildWarRewardAmount() },
            { 877u, new global::RpcC2MReq_TakeFinalBossReward() },
            { 728u, new global::RpcC2MReq_TakeGuildBossReward() },
            { 449u, new global::RpcC2MReq_TakeGuildConstructReward() },
            { 385u, new global::RpcC2MReq_TransferGuildLeader() },
            { 860u, new global::RpcC2MReq_WithdrawRedPacket() }
        };
    }

    /// <summary>
    /// Receive-handler registry: one list per protocol ID, created by AddProtocolHandlerDelegate.
    /// No method in this class takes a key out of the map, so its key set only grows over the
    /// object's lifetime.
    /// </summary>
    private SortedDictionary<uint, List<ProtocolHandlerDelegate>> m_oMapProtocolHandlerDelegate = new SortedDictionary<uint, List<ProtocolHandlerDelegate>>();

    /// <summary>
    /// Before-send registry, kept apart from the after-send one even though both hold
    /// SendProtocolHandlerDelegate lists. It is created inline, so every Add, Remove and Get method
    /// works straight after construction with no setup call.
    /// </summary>
    private SortedDictionary<uint, List<SendProtocolHandlerDelegate>> m_oMapBeforeSendProtocolHandlerDelegate = new SortedDictionary<uint, List<SendProtocolHandlerDelegate>>();

    /// <summary>
    /// After-send registry. It follows the same lifetime rules: a list appears on the first Add for
    /// an ID and then stays, possibly empty.
    /// </summary>
    private SortedDictionary<uint, List<SendProtocolHandlerDelegate>> m_oMapAfterSendProtocolHandlerDelegate = new SortedDictionary<uint, List<SendProtocolHandlerDelegate>>();

    /// <summary>
    /// RPC registry keyed by RPC ID. It is independent of the three protocol maps, so equal numbers
    /// used as an RPC ID and a protocol ID never share a list.
    /// </summary>
    private SortedDictionary<uint, List<RpcHandlerDelegate>> m_oMapRpcHandlerDelegate = new SortedDictionary<uint, List<RpcHandlerDelegate>>();
}

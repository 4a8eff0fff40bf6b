/*
 * Loads a room map's NPC wave layout from XML and then answers questions about it. Read fills
 * AllDoors, then Regions with each region's static NPCs, optional pregroup and ordered groups,
 * then AiNpcs. Every NPC read goes through _ReadNpc, which records its role once in EnemyRoleID
 * and pulls that role's skills into the shared skill list through AddRoleSkill; that call needs
 * m_pCore set first. After loading, the count and lookup methods walk Regions, and ClearUnit
 * resets each NPC's Unit link.
 */
using System;
using System.Collections.Generic;
using System.Security;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// The NPC waves of a room map, read from an XML file under Tables/ (MapCfg's NpcWavePath, or
    /// Tables/Scenes/ for waves an AI adds). Under the root element:
    ///   &lt;door id x y direction landscape portrait/&gt;
    ///   &lt;region id x y direction landscape portrait nextregion cutscene chat doors="1|2"&gt;
    ///     &lt;staticnpc .../&gt; &lt;pregroup herotype&gt;&lt;npc .../&gt;&lt;/pregroup&gt;
    ///     &lt;group herotype&gt;&lt;npc tid x y direction herotype/&gt;&lt;/group&gt;
    ///   &lt;/region&gt;
    ///   &lt;ainpc roleid herotype/&gt;
    /// Regions are kept in file order and found by their id (from 1) with GetRoomMapRegion.
    /// </summary>
    public class RoomMapNpcWaves
    {
        /// <summary>
        /// Filled in file order; lookups by region id scan this list, so ids need not match
        /// positions.
        /// </summary>
        public List<RoomMapRegion> Regions = new List<RoomMapRegion>();
        /// <summary>
        /// Keyed by door id; regions refer to these entries through their Doors id lists.
        /// </summary>
        public Dictionary<uint, RoomMapDoorInfo> AllDoors = new Dictionary<uint, RoomMapDoorInfo>();
        /// <summary>
        /// Null when the file names no AI NPCs.
        /// </summary>
        public List<RoomEnemyRoleInfo> AiNpcs;
        /// <summary>
        /// Every NPC role the waves spawn, once each.
        /// </summary>
        public List<RoomEnemyRoleInfo> EnemyRoleID = new List<RoomEnemyRoleInfo>();

        /// <summary>
        /// Set by Read before any NPC is parsed; AddRoleSkill reaches the role and AI tables
        /// through it.
        /// </summary>
        private CCore m_pCore;
        /// <summary>
        /// Distinct, non-zero skill ids in the order first met, shared by every NPC role read into
        /// these waves.
        /// </summary>
        private List<uint> m_oVecEnemySkill = new List<uint>();

        /// <summary>
        /// Returns an empty instance for a folder path, null for an empty file, a rootless document
        /// or a value that fails to parse, and otherwise the parsed waves.
        /// </summary>
        public static RoomMapNpcWaves Read(CCore pCore, string strFileName)
        {
            // A map that names no wave file (the path ends in the folder) has no waves.
            if (strFileName.EndsWith("/"))
            {
                RoomMapNpcWaves oEmpty = new RoomMapNpcWaves();
                oEmpty.m_pCore = pCore;
                return oEmpty;
            }
            // An empty or missing file gives null, unlike the folder case above, so a caller can
            // tell an unreadable named file from a map without waves.
            string strFileData = pCore.ReadFile(strFileName);
            if (string.IsNullOrEmpty(strFileData))
            {
                return null;
            }

            SecurityParser spRoot = new SecurityParser();
            spRoot.LoadXml(strFileData);
            SecurityElement seRoot = spRoot.ToXml();
            if (seRoot == null)
            {
                return null;
            }

            RoomMapNpcWaves oWaves = new RoomMapNpcWaves();
            // Must come before the loops below, since _ReadNpc calls AddRoleSkill, which looks
            // roles up through m_pCore.
            oWaves.m_pCore = pCore;
            try
            {
                foreach (SecurityElement seDoor in SecurityParser.GetAllChildElement(seRoot, "door"))
                {
                    RoomMapDoorInfo oDoor = new RoomMapDoorInfo();
                    oDoor.ID = _UInt(seDoor, "id");
                    oDoor.X = _Float(seDoor, "x");
                    oDoor.Y = _Float(seDoor, "y");
                    oDoor.Direction = _Float(seDoor, "direction");
                    oDoor.LandScape = _Float(seDoor, "landscape");
                    oDoor.Portrait = _Float(seDoor, "portrait");
                    // The indexer rather than Add, so a repeated door id overwrites the earlier
                    // door instead of throwing.
                    oWaves.AllDoors[oDoor.ID] = oDoor;
                }

                foreach (SecurityElement seRegion in SecurityParser.GetAllChildElement(seRoot, "region"))
                {
                    RoomMapRegion oRegion = new RoomMapRegion();
                    oRegion.ID = _UInt(seRegion, "id");
                    oRegion.X = _Float(seRegion, "x");
                    oRegion.Y = _Float(seRegion, "y");
                    oRegion.Direction = _Float(seRegion, "direction");
                    oRegion.LandScape = _Float(seRegion, "landscape");
                    oRegion.Portrait = _Float(seRegion, "portrait");
                    // A missing nextregion reads as 0.
                    oRegion.NextRegionID = (int)_UInt(seRegion, "nextregion");
                    oRegion.CutScene = seRegion.Attribute("cutscene") ?? "";
                    oRegion.chatID = seRegion.Attribute("chat") ?? "";
                    oRegion.Doors = new List<uint>();
                    // Splits on '|' and drops empty pieces: "1|2" and "1||2" both give [1, 2], and
                    // a missing attribute gives an empty list. A non-numeric piece throws, which
                    // fails the whole read through the catch below.
                    foreach (string strDoor in (seRegion.Attribute("doors") ?? "").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        oRegion.Doors.Add(UInt32.Parse(strDoor));
                    }
                    oRegion.StaticNpcs = new List<RoomMapNpcInfo>();
                    foreach (SecurityElement seNpc in SecurityParser.GetAllChildElement(seRegion, "staticnpc"))
                    {
                        oRegion.StaticNpcs.Add(oWaves._ReadNpc(seNpc));
                    }
                    SecurityElement sePreGroup = SecurityParser.FirstChildElement(seRegion, "pregroup");
                    // Only the first pregroup is read; without one PreGroup stays null, which
                    // ClearUnit checks for.
                    oRegion.PreGroup = sePreGroup == null ? null : oWaves._ReadGroup(sePreGroup);
                    oRegion.Groups = new List<RoomMapNpcGroup>();
                    foreach (SecurityElement seGroup in SecurityParser.GetAllChildElement(seRegion, "group"))
                    {
                        oRegion.Groups.Add(oWaves._ReadGroup(seGroup));
                    }
                    oWaves.Regions.Add(oRegion);
                }

                // AI NPC roles are kept apart from EnemyRoleID and add no skills here.
                foreach (SecurityElement seAiNpc in SecurityParser.GetAllChildElement(seRoot, "ainpc"))
                {
                    // Created on the first entry only, so the list stays null when the file has
                    // none.
                    if (oWaves.AiNpcs == null)
                    {
                        oWaves.AiNpcs = new List<RoomEnemyRoleInfo>();
                    }
                    oWaves.AiNpcs.Add(new RoomEnemyRoleInfo(_UInt(seAiNpc, "roleid"), (EHeroType)_UInt(seAiNpc, "herotype")));
                }
            }
            catch (Exception e)
            {
                // Any failure inside the loops logs the file name and discards the partly built
                // waves.
                CLogProcessor.Instance().LOG_CRI("RoomMapNpcWaves::Read {0} failed: {1}", strFileName, e.Message);
                return null;
            }
            return oWaves;
        }

        /// <summary>
        /// A missing or empty attribute reads as 0; any other text must parse as a uint or the call
        /// throws.
        /// </summary>
        private static uint _UInt(SecurityElement se, string strName)
        {
            string strValue = se.Attribute(strName);
            return string.IsNullOrEmpty(strValue) ? 0 : UInt32.Parse(strValue);
        }

        private static float _Float(SecurityElement se, string strName)
        {
            string strValue = se.Attribute(strName);
            // Invariant culture makes "1.5" parse the same whatever the device's decimal
            // separator; missing or empty gives 0.
            return string.IsNullOrEmpty(strValue) ? 0 : Single.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the group's hero type and its npc children in order; each child goes through
        /// _ReadNpc, so group NPCs also register their roles and skills.
        /// </summary>
        private RoomMapNpcGroup _ReadGroup(SecurityElement seGroup)
        {
            RoomMapNpcGroup oGroup = new RoomMapNpcGroup();
            oGroup.m_nHeroType = (EHeroType)_UInt(seGroup, "herotype");
            oGroup.Npcs = new List<RoomMapNpcInfo>();
            foreach (SecurityElement seNpc in SecurityParser.GetAllChildElement(seGroup, "npc"))
            {
                oGroup.Npcs.Add(_ReadNpc(seNpc));
            }
            return oGroup;
        }

        private RoomMapNpcInfo _ReadNpc(SecurityElement seNpc)
        {
            RoomMapNpcInfo oNpc = new RoomMapNpcInfo();
            oNpc.NpcTID = _UInt(seNpc, "tid");
            oNpc.X = _Float(seNpc, "x");
            oNpc.Y = _Float(seNpc, "y");
            oNpc.Direction = _Float(seNpc, "direction");
            oNpc.HeroType = (EHeroType)_UInt(seNpc, "herotype");
            // Roles are recorded once by template id: the first NPC seen keeps its hero type, and
            // skills are gathered only on that first sighting. Static, pregroup and group NPCs all
            // pass through here.
            if (!EnemyRoleID.Exists(r => r.roleID == oNpc.NpcTID))
            {
                EnemyRoleID.Add(new RoomEnemyRoleInfo(oNpc.NpcTID, oNpc.HeroType));
                AddRoleSkill(oNpc.NpcTID);
            }
            return oNpc;
        }

        public RoomMapRegion GetRoomMapRegion(int nRegionID)
        {
            // Returns the first region whose id matches, or null. The uint id and the int argument
            // are compared as long, so a negative id never matches.
            return Regions.Find(r => r.ID == nRegionID);
        }

        public int GetRoomMapRegionCount()
        {
            return Regions.Count;
        }

        /// <summary>
        /// Counts the regular groups of all regions; pregroups are left out.
        /// </summary>
        public int GetAllGroupCount()
        {
            int nCount = 0;
            foreach (RoomMapRegion oRegion in Regions)
            {
                nCount += oRegion.Groups.Count;
            }
            return nCount;
        }

        /// <summary>
        /// The NPCs of all groups, the ones the player has to beat; static NPCs are not counted.
        /// </summary>
        public int GetAllNpcCount()
        {
            // Pregroup NPCs are left out too, as only Groups are walked; a region with groups of 3
            // and 2 NPCs plus one with a group of 4 gives 9.
            int nCount = 0;
            foreach (RoomMapRegion oRegion in Regions)
            {
                foreach (RoomMapNpcGroup oGroup in oRegion.Groups)
                {
                    nCount += oGroup.Npcs.Count;
                }
            }
            return nCount;
        }

        /// <summary>
        /// Forgets the units spawned from these waves, so the waves can be played again.
        /// </summary>
        public void ClearUnit()
        {
            foreach (RoomMapRegion oRegion in Regions)
            {
                oRegion.StaticNpcs.ForEach(n => n.Unit = null);
                if (oRegion.PreGroup != null)
                {
                    oRegion.PreGroup.Npcs.ForEach(n => n.Unit = null);
                }
                foreach (RoomMapNpcGroup oGroup in oRegion.Groups)
                {
                    oGroup.Npcs.ForEach(n => n.Unit = null);
                }
            }
        }

        public List<RoomEnemyRoleInfo> GetAiNpcs()
        {
            // Builds a new list by passing each entry through RoomEnemyRoleInfo.CopyNew, so adding
            // to or removing from the result leaves AiNpcs unchanged.
            return AiNpcs.ConvertAll(RoomEnemyRoleInfo.CopyNew);
        }

        /// <summary>
        /// Adds the skills of a role (its AI's skill lists, regular, normal and extra skills) to the
        /// skills the scene loads for its enemies.
        /// </summary>
        public void AddRoleSkill(uint dwRoleID)
        {
            // An unknown role id adds nothing.
            RoleItem pItem = m_pCore.RoleTableMgr.GetRole(dwRoleID);
            if (pItem == null)
            {
                return;
            }
            // An AiCfgID of 0 means the role has no AI config, so no lookup is made.
            AiCfg pAiCfg = pItem.AiCfgID == 0 ? null : m_pCore.AiCfgMgr.GetAiCfg(pItem.AiCfgID);
            if (pAiCfg != null)
            {
                foreach (List<uint> oSkills in pAiCfg.m_oSkillList)
                {
                    oSkills.ForEach(_AddSkill);
                }
            }
            // Order is AI skill lists, then the regular, normal and extra skills; with Skill [5,
            // 7] and ExtraSkill [7], 5 and 7 are each stored once.
            _AddSkill((uint)pItem.RegularSkill);
            foreach (int nSkill in pItem.Skill)
            {
                _AddSkill((uint)nSkill);
            }
            foreach (int nSkill in pItem.ExtraSkill)
            {
                _AddSkill((uint)nSkill);
            }
        }

        private void _AddSkill(uint dwSkillID)
        {
            // Zero means no skill and is never stored; repeats keep their first position.
            if (dwSkillID != 0 && !m_oVecEnemySkill.Contains(dwSkillID))
            {
                m_oVecEnemySkill.Add(dwSkillID);
            }
        }

        public List<uint> GetEnemySkillList()
        {
            // Returns the list itself, not a copy, so a caller that changes it changes what these
            // waves hold.
            return m_oVecEnemySkill;
        }
    }
}

/*
 * Plain data records describing a room map: door placements, NPC placements, NPC groups, and
 * regions that gather a region's doors, static NPCs and groups. Regions carry an integer
 * next-region ID. An enemy role record pairs a role ID with a hero type and can be copied.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class RoomMapDoorInfo
    {
        public float X;
        public float Y;
        public float Direction;
        public float LandScape;
        public float Portrait;
        public UInt32 ID;
    }

    public class RoomMapNpcInfo
    {
        public UInt32 NpcTID;
        public float X;
        public float Y;
        public float Direction;
        public CUnit Unit;
        public EHeroType HeroType;
    }

    public class RoomMapNpcGroup
    {
        public List<RoomMapNpcInfo> Npcs;
        public EHeroType m_nHeroType;
    }

    public class RoomMapRegion
    {
        public UInt32 ID;
        public float X;
        public float Y;
        public float Direction;
        public float LandScape;
        public float Portrait;
        public int NextRegionID;
        public string CutScene;
        public string chatID;
        public List<UInt32> Doors;
        public List<RoomMapNpcInfo> StaticNpcs;

        public List<RoomMapNpcGroup> Groups;       
        public RoomMapNpcGroup PreGroup;
    };


    public class RoomEnemyRoleInfo
    {
        public RoomEnemyRoleInfo()
        {
        }

        /// <summary>
        /// When type is omitted, heroType is set to EHERO_TYPE_INVALIDE.
        /// </summary>
        public RoomEnemyRoleInfo(UInt32 rID, EHeroType type = EHeroType.EHERO_TYPE_INVALIDE)
        {
            roleID = rID;
            heroType = type;
        }
        public UInt32 roleID;
        public EHeroType heroType;

        /// <summary>
        /// Builds a separate instance from inf's two value-type fields, so later changes to either
        /// object don't affect the other. Passing null throws NullReferenceException.
        /// </summary>
        public static RoomEnemyRoleInfo CopyNew(RoomEnemyRoleInfo inf)
        {
            return new RoomEnemyRoleInfo(inf.roleID, inf.heroType);
        }
    }
}

/*
 * Plain data types for a room map. Regions carry position, orientation, linked door IDs, static
 * npcs and npc groups. Doors and npcs have positions and directions, and an npc may hold a spawned
 * CUnit. RoomEnemyRoleInfo pairs a role ID with a hero type and can be cloned with CopyNew.
 */
using UnityEngine;
using System.Collections.Generic;
using core;
using core.unit;

namespace GameCore
{
    //出口信息
    public class RoomMapDoorInfo
    {
        public float X;
        public float Y;
        public float Direction;
        public float LandScape;
        public float Portrait;
        public uint ID;
    }

    //怪物信息
    public class RoomMapNpcInfo
    { 
        public uint NpcTID;
        public float X;
        public float Y;
        public float Direction;

        public CUnit Unit;

        public EHeroType HeroType;//客户端自定义房间地图信息文件配置中为HeroTypeID，为了不引起太多的改动，在此赋一个EHeroType的值
    }

    public class RoomMapNpcGroup
    {
        public List<RoomMapNpcInfo> Npcs;

        //新增字段HeroGroup，客户端自定义房间地图信息文件配置中为HeroGroup
        public EHeroType m_nHeroType;
    }

    //单个区域信息
    public class RoomMapRegion
    {
        public uint ID;
        public float X;
        public float Y;
        public float Direction;
        public float LandScape;
        public float Portrait;
        public int NextRegionID;
        public string CutScene;
        public string chatID;
        public List<uint> Doors;

        public List<RoomMapNpcInfo> StaticNpcs;
        public List<RoomMapNpcGroup> Groups;
        public RoomMapNpcGroup PreGroup;
    }

    public class RoomEnemyRoleInfo
    {
        public EHeroType heroType;
        public uint roleID;
        public RoomEnemyRoleInfo() 
        {}

        /// <summary>
        /// The hero type defaults to EHERO_TYPE_INVALIDE when not given.
        /// </summary>
        public RoomEnemyRoleInfo(uint rID, EHeroType type = EHeroType.EHERO_TYPE_INVALIDE) {
            roleID = rID; heroType = type;
        }

        /// <summary>
        /// Returns a new instance with the same role ID and hero type. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static RoomEnemyRoleInfo CopyNew(RoomEnemyRoleInfo inf)
        {
            return new RoomEnemyRoleInfo(inf.roleID, inf.heroType);
        }
    }
}

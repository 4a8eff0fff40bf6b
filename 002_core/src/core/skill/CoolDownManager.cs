/*
 * Holds the shared cooldown settings and builds cooldown IDs. GetCoolDownID places a CoolDownType
 * in the high bits and a custom ID in the low bits. Register stores CoolDownInfo objects under
 * those IDs, and lookups return the stored instance itself. CoolDownInfo.Clone lets a unit copy a
 * setting before changing it, so the registered one stays as configured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using core.utility;

namespace core.skill
{
    public class CoolDownInfo : ICloneable
    {
        public int ID { get; private set; }

        public int Time { get; set; }

        public int MinTime { get; set; }

        public bool SaveOffline { get; private set; }

        public bool ElapsedOffline { get; private set; }

        /// <summary>
        /// Null means no speed factors.
        /// </summary>
        public List<float> ListSpeed { get; set; }

        public CoolDownInfo(int id, int time, int minTime, bool saveOffline, bool elapsedOffline, List<float> listSpeed)
        {
            ID = id;
            Time = time;
            MinTime = minTime;
            SaveOffline = saveOffline;
            ElapsedOffline = elapsedOffline;
            // The given list is copied, so a clone and its original never share a speed list.
            if (listSpeed != null)
            {
                ListSpeed = listSpeed.ToList();
            }
            else
            {
                ListSpeed = null;
            }
        }

        public object Clone()
        {
            CoolDownInfo info = new CoolDownInfo(ID, Time, MinTime, SaveOffline, ElapsedOffline, ListSpeed);
            return info;
        }
    }

    /// <summary>
    /// CD信息/资源管理类
    /// 这里只用来维护ID和信息的对应关系，
    /// 具体CD信息的计算在CoolDownList里进行；
    /// 实际上CoolDownInfo和CoolDownManager只是一个静态的配置
    /// </summary>
    public class CoolDownManager
    {
        public const int InvalidID = 0;

        /// <summary>
        /// Computed from the same 32 - Length(...) expression that GetCoolDownID uses as its shift,
        /// so the custom ID fills the bits below the type.
        /// </summary>
        public static readonly int MaxID;
        static CoolDownManager()
        {
            MaxID = BitInfo.Mask(32 - BitInfo.Length(System.Enum.GetValues(typeof(CoolDownType)).Length - 1));
        }

        private Dictionary<int, CoolDownInfo> cdInfos = new Dictionary<int, CoolDownInfo>();

        public CoolDownManager()
        {
        }

        public bool Init()
        {
            return true;
        }

        public void UnInit()
        {
        }

        /// <summary>
        /// 根据CD的类型和customid生成一个独一无二的CDID
        /// </summary>
        public int GetCoolDownID(CoolDownType type, int customID)
        {
            // A custom ID above MaxID gives InvalidID; a negative one is not rejected here and is
            // masked by the AND below.
            if (customID > MaxID)
            {
                return InvalidID; 
            }

            int shift = 32 - BitInfo.Length(System.Enum.GetValues(typeof(CoolDownType)).Length - 1);
            int id = ((int)type << shift) | (customID & MaxID);
            return id;
        }

        /// <summary>
        /// 只注册初始状态的CD（脱离角色存在的CD）
        /// </summary>
        public int Register(CoolDownType type, int customID, int time, int minTime,
                            bool saveOffline, bool elapsedOffline)
        {
            int id = GetCoolDownID(type, customID);
            if (id == InvalidID)
            {
                return InvalidID;
            }

            CoolDownInfo info = new CoolDownInfo(id, time, minTime, saveOffline, elapsedOffline, null);

            return Register(info);
        }

        /// <summary>
        /// 注册一个CD
        /// </summary>
        public int Register(CoolDownInfo info)
        {
            // A repeated ID returns InvalidID and keeps the first registration.
            if (cdInfos.ContainsKey(info.ID))
            {
                return InvalidID;
            }

            cdInfos[info.ID] = info;

            return info.ID;
        }

        /// <summary>
        /// 取消注册一个已经存在的CD
        /// </summary>
        public bool Unregister(int id)
        {
            if (cdInfos.ContainsKey(id))
            {
                cdInfos.Remove(id);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 根据ID获取CD的信息
        /// </summary>
        public CoolDownInfo GetCoolDownInfo(int id)
        {
            CoolDownInfo info;
            if (cdInfos.TryGetValue(id, out info))
            {
                return info;
            }

            return null;
        }
    }
}

/*
 * Loads "Tables/RoleAnimation" into a map from role ID to its RoleAniItem, reading each animation
 * ID from the column of the same name. Init must run before GetRoleAni.
 */
using System;
using System.Collections.Generic;

namespace BRAVANIA.Data
{
    public class RoleAniTable
    {
        RoleAniTable() { }
        public static readonly RoleAniTable Instance = new RoleAniTable();

        /// <summary>
        /// The values are structs, so GetRoleAni hands out copies, and changing a returned item
        /// does not change the map.
        /// </summary>
        private Dictionary<int, RoleAniItem> m_RoleAni = new Dictionary<int, RoleAniItem>();

        public bool Init()
        {
            Table kTab = DataManager.Instance.ReadTable("Tables/RoleAnimation");
            if (kTab == null)
            {
                return false;
            }
            m_RoleAni.Clear();
            for (int i = 0; i < kTab.RowCount; i++)
            {
                // An empty cell reads as 0 through Table.GetInt.
                RoleAniItem kItem = new RoleAniItem(); 
                kItem.RoleID = kTab.GetInt(i, "RoleID");
                kItem.Idle = kTab.GetInt(i, "Idle"); 
                kItem.Run = kTab.GetInt(i, "Run");
                kItem.Roll = kTab.GetInt(i, "Roll");
                kItem.SmallJump = kTab.GetInt(i, "SmallJump");
                kItem.Enter = kTab.GetInt(i, "Enter");
                kItem.Enter2 = kTab.GetInt(i, "Enter2");
                kItem.Enter3 = kTab.GetInt(i, "Enter3");
                kItem.Exit = kTab.GetInt(i, "Exit"); 
                kItem.Hurt = kTab.GetInt(i, "Hurt"); 
                kItem.HitDown = kTab.GetInt(i, "HitDown"); 
                kItem.HitFly = kTab.GetInt(i, "HitFly"); 
                kItem.HitFloat = kTab.GetInt(i, "HitFloat");
                kItem.Dead = kTab.GetInt(i, "Dead");
                kItem.DeadFly = kTab.GetInt(i, "DeadFly");
                kItem.Win = kTab.GetInt(i, "Win");
                  
                // A repeated RoleID makes Add throw, and that exception is ignored, so the first
                // row for each role wins.
                try
                {
                    m_RoleAni.Add(kItem.RoleID, kItem);
                }
                catch (Exception)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// An unknown role gets a default RoleAniItem with every field 0, not null, so callers
        /// always receive a value.
        /// </summary>
        public RoleAniItem GetRoleAni(int id)
        {
            return m_RoleAni.ContainsKey(id) ? m_RoleAni[id] : new RoleAniItem();
        }
    }
}

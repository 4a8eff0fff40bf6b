/*
 * Defines the conditions the NPC AI tests. Each condition parses its settings from an already
 * split argument array in _Param, keeps them in fields and answers Check for a unit. Create
 * returns a new unconfigured instance of the same type, so each configured use keeps its own
 * fields. Checks draw on three sources: the unit's NPC AI controller, the unit's own components
 * and position, and scene-wide state reached through CSingletonCore. Most checks that guard their
 * inputs answer false when a controller, scene or component is absent. Distances are measured in
 * the X/Z plane with CGeometry2D.
 */
using core.buff;
using core.process;
using core.message;
using core.unit;
using System.Collections.Generic;
namespace GameCore
{
    // rand?(a):RandCheck
    // a为一个值，表示0%到100%的概率
    public class CAiRandCheck : CAiCondition
    {
        /// <summary>
        /// Chance value passed unchanged to NpcAiCtrl.RandCheck; its range is not checked here.
        /// </summary>
        private int m_nRandRate;

        public override string GetName()
        {
            return "RandCheck";
        }

        public override CAiCondition Create()
        {
            return new CAiRandCheck();
        }

        public override bool Check(CUnit pUnit)
        {
            // Needs only an NPC AI controller, not the EAT_NPC type that HpCheck and DistanceCheck
            // require.
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null)
            {
                return false;
            }

            return pUnit.UnitAiMgr.NpcAiCtrl.RandCheck(m_nRandRate);
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_nRandRate = int.Parse(oVecArg[0]);
            return true;
        }
    }

    // HpCheckCondition():HpCheck
    // HpCheck(<s|t>;<l|g>;a):检查自身或目标Hp与自身Hp最大值的比值是否小于或大于A%
    // <s|t>:检查自身还是检查目标
    // s:自身
    // t:目标
    // <l|g>:小于或大于
    // l:小于
    // g:大于
    // a:一个值，为percent
    public class CAiHpCheck : CAiCondition
    {
        /// <summary>
        /// Stored lowercased, and only its first character is read in Check.
        /// </summary>
        private string m_strSelfOrTarget;
        private string m_strGreaterOrLess;
        private float m_fHpRate;

        public override string GetName()
        {
            return "HpCheck";
        }

        public override CAiCondition Create()
        {
            return new CAiHpCheck();
        }

        /// <summary>
        /// Only the first letter of each setting matters: 's' picks self and any other letter the
        /// target, and 'g' picks greater and any other letter less. For "t;G;30" the call is
        /// HpCheck(false, true, 30). An empty first or second argument makes the [0] index throw.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null ||
                pUnit.UnitAiMgr.NpcAiCtrl == null ||
                pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }

            return pUnit.UnitAiMgr.NpcAiCtrl.HpCheck(m_strSelfOrTarget[0] == 's',
                m_strGreaterOrLess[0] == 'g', m_fHpRate);
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 3)
            {
                return false;
            }
            // Lowercasing here lets "S" and "s" behave the same in Check.
            m_strSelfOrTarget = oVecArg[0].ToLower();
            m_strGreaterOrLess = oVecArg[1].ToLower();
            // Percent as written, e.g. 30 for 30%, passed on without conversion.
            m_fHpRate = float.Parse(oVecArg[2]);

            return true;
        }
    }

    // DistanceCheckCondition():DistanceCheck
    // DistanceCheck(<l|g>,a):检查与目标的距离是否小于或大于A
    // <l|g>:小于或大于
    // l:小于
    // g:大于
    // a:一个值，为distance
    public class CAiDistanceCheck : CAiCondition
    {
        private string m_strGreaterOrLess;
        private float m_fDisrance;
        public override string GetName()
        {
            return "DistanceCheck";
        }

        public override CAiCondition Create()
        {
            return new CAiDistanceCheck();
        }

        /// <summary>
        /// Follows the same first-letter rule as HpCheck: "g;5" asks whether the target is farther
        /// than 5, while "l;5" or any other text asks whether it is closer than 5.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null ||
                pUnit.UnitAiMgr.NpcAiCtrl == null ||
                pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }

            return pUnit.UnitAiMgr.NpcAiCtrl.DistanceCheck(m_strGreaterOrLess[0] == 'g',
                m_fDisrance);
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 2)
            {
                return false;
            }
            m_strGreaterOrLess = oVecArg[0].ToLower();
            m_fDisrance = float.Parse(oVecArg[1]);

            return true;
        }
    }

    // TrueCondition():TrueCondition
    public class CAiTrueCondition : CAiCondition
    {
        public override string GetName()
        {
            return "";
        }

        public override CAiCondition Create()
        {
            return new CAiTrueCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            return true;
        }

        protected override bool _Param(string[] oVecArg)
        {
            return true;
        }
    }
    // UnitDead():检查目标是否死亡
    public class CAiUnitDeadCondition : CAiCondition
    {
        public override string GetName()
        {
            return "UnitDead";
        }

        public override CAiCondition Create()
        {
            return new CAiUnitDeadCondition();
        }

        /// <summary>
        /// Reads HP from the unit's attribute component; zero and negative values both count as
        /// dead. Takes no parameters.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            core.unit.IAttributes attr = pUnit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
            return attr[EAttribute.ATTR_HP] <= 0;
        }

        protected override bool _Param(string[] oVecArg)
        {
            return true;
        }
    }
    // UnitPosDistance(10, 11, 5):检查目标是否在地图（x=10, z=11）周围的5个单位以内
    public class CAiUnitPosDistanceCondition : CAiCondition
    {
        /// <summary>
        /// World X and Z of the centre point, followed by the radius.
        /// </summary>
        private float x;
        private float z;
        private float threshold;

        public override string GetName()
        {
            return "UnitPosDistance";
        }

        public override CAiCondition Create()
        {
            return new CAiUnitPosDistanceCondition();
        }

        /// <summary>
        /// Uses the unit's X and Z, and the test is strict. With "10;11;5", a unit at (13, 15) is
        /// exactly 5 away and fails.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            return CGeometry2D.Distance(pUnit.Position.Coordinate.m_fX,
                pUnit.Position.Coordinate.m_fZ, x, z) < threshold;
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 3)
            {
                return false;
            }
            x = float.Parse(oVecArg[0]);
            z = float.Parse(oVecArg[1]);
            threshold = float.Parse(oVecArg[2]);
            return true;
        }
    }

    // BuffCheck(10, 8):检查目标目标身上是否有BUFFID=10 BuffLevel = 8的BUFF，如果有返回true
    public class CAiBuffCheckCondition : CAiCondition
    {
        private ushort buffID;
        private ushort buffLevel;

        public override string GetName()
        {
            return "BuffCheck";
        }

        public override CAiCondition Create()
        {
            return new CAiBuffCheckCondition();
        }

        /// <summary>
        /// Finds the buff by ID and then requires an exact level match. With "10;8", buff 10 at
        /// level 7 or 9 gives false, the same as having no buff at all.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            core.buff.BuffList buffList = pUnit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
            core.buff.IBuffWrapper buff = buffList.FindBuffByID(buffID);
            if (buff == null)
            {
                return false;
            }
            if (buff.Level == buffLevel)
            {
                return true;
            }

            return false;
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 2)
            {
                return false;
            }
            // Both values are ushort, so negatives or values above 65535 make Parse throw.
            buffID = ushort.Parse(oVecArg[0]);
            buffLevel = ushort.Parse(oVecArg[1]);
            
            return true;
        }
    }

    // PlayerDistance(10):检查目标与玩家的距离是否小于10
    public class CAiUnitPlayerDistanceCondition : CAiCondition
    {
        private float threshold;

        public override string GetName()
        {
            return "UnitPlayerDistance";
        }

        public override CAiCondition Create()
        {
            return new CAiUnitPlayerDistanceCondition();
        }

        /// <summary>
        /// Compares this unit with the account's current hero and passes only when strictly closer
        /// than the threshold. It answers false when there is no account or no hero.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (pUnit == null)
            {
                return false;
            }
            if (pUnit.Core.Account == null)
            {
                return false;
            }
            if (pUnit.Core.Account.CurHero == null)
            {
                return false;
            }

            return CGeometry2D.Distance(pUnit.Position.Coordinate,
                pUnit.Core.Account.CurHero.Position.Coordinate) < threshold;
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            threshold = float.Parse(oVecArg[0]);

            return true;
        }
    }

    // KilledEnemyCount(n, 3): 检查场景中是否击杀了NpcTid为n的npc达到3次（包括非玩家击杀）
    // KilledEnemyCount(3): 检查场景中是否击杀了其他的npc达到3次（包括非玩家击杀），n视为0
    public class CAiKilledEnemyCountCondition : CAiCondition
    {
        /// <summary>
        /// True after a one-argument parse; in that mode npcTID is ignored.
        /// </summary>
        private bool countAllNpc = false;
        private uint npcTID;
        private uint countThreshold;

        public override string GetName()
        {
            return "KilledEnemyCount";
        }

        public override CAiCondition Create()
        {
            return new CAiKilledEnemyCountCondition();
        }

        /// <summary>
        /// Reads the scene's running kill count with true as the last argument; KilledByAnyNpcCount
        /// makes the same test with false. Reaching the threshold is enough: with "3", three kills
        /// already pass.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            uint killedEnemyCount = 0;
            
            if (countAllNpc == true)
            {
                killedEnemyCount = CSingletonCore.Instance().Core.Scene.GetKilledNpcCount(true);
            }
            else
            {
                killedEnemyCount = CSingletonCore.Instance().Core.Scene.GetKilledNpcCount(npcTID, true);
            }

            return killedEnemyCount >= countThreshold;
        }

        /// <summary>
        /// One argument sets all-NPC mode with just a threshold. Two arguments set a template ID
        /// and a threshold. Any other count fails.
        /// </summary>
        protected override bool _Param(string[] oVecArg)
        {
            if(oVecArg.Length == 1)
            {
                countAllNpc = true;
                countThreshold = uint.Parse(oVecArg[0]);
                return true;
            }
            else if (oVecArg.Length == 2)
            {
                countAllNpc = false;
                npcTID = uint.Parse(oVecArg[0]);
                countThreshold = uint.Parse(oVecArg[1]);
                return true;
            }

            return false;
        }
    }

    // KilledByAnyNpcCount(n, 3): 检查场景中是否击杀了NpcTid为n的npc达到3次（不包括非玩家击杀）
    // KilledByAnyNpcCount(3): 检查场景中是否击杀了其他的npc达到3次（不包括非玩家击杀），n视为0
    public class CAiKilledByAnyNpcCountCondition : CAiCondition
    {
        private bool countAllNpc = false;
        private uint npcTID;
        private uint countThreshold;

        public override string GetName()
        {
            return "KilledByAnyNpcCount";
        }

        public override CAiCondition Create()
        {
            return new CAiKilledByAnyNpcCountCondition();
        }

        /// <summary>
        /// Same as KilledEnemyCount except that false goes to GetKilledNpcCount, so it reads a
        /// separate count kept by the scene.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            uint killedEnemyCount = 0;
            
            if (countAllNpc == true)
            {
                killedEnemyCount = CSingletonCore.Instance().Core.Scene.GetKilledNpcCount(false);
            }
            else
            {
                killedEnemyCount = CSingletonCore.Instance().Core.Scene.GetKilledNpcCount(npcTID, false);
            }

            return killedEnemyCount >= countThreshold;
        }

        protected override bool _Param(string[] oVecArg)
        {
            if(oVecArg.Length == 1)
            {
                countAllNpc = true;
                countThreshold = uint.Parse(oVecArg[0]);
                return true;
            }
            else if (oVecArg.Length == 2)
            {
                countAllNpc = false;
                npcTID = uint.Parse(oVecArg[0]);
                countThreshold = uint.Parse(oVecArg[1]);
                return true;
            }

            return false;
        }
    }

    // IsTargetSing():检查目标是否在吟唱
    public class CAiIsTargetSingCondition : CAiCondition
    {
        public override string GetName()
        {
            return "IsTargetSing";
        }

        public override CAiCondition Create()
        {
            return new CAiIsTargetSingCondition();
        }

        /// <summary>
        /// Resolves the unit's AI target ID, where 0 means no target, to a unit in the scene. That
        /// unit counts as singing while its current skill process is a CastSkillProcess with cast
        /// time left. Any other process type, or none, gives false.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null)
            {
                return false;
            }

            uint id = pUnit.UnitAiMgr.GetAiTarget();
            if (id == 0)
            {
                return false;
            }

            CUnit unit = pUnit.Core.Scene.GetUnit(id);
            if (unit == null || unit.UnitAiMgr == null)
            {
                return false;
            }

            core.process.CastSkillProcess skillProcess = unit.UnitAiMgr.SkillProcess as core.process.CastSkillProcess;

            if (skillProcess == null)
            {
                return false;
            }

            // Any nonzero remaining cast time counts, however small.
            return skillProcess.CastTimeLeft != 0;
        }

        protected override bool _Param(string[] oVecArg)
        {
            return true;
        }

    }

    // UnitKilledByPlayer(): 检查目标是否被玩家击杀
    public class CAiUnitKilledByPlayerCondition : CAiCondition
    {
        public override string GetName()
        {
            return "UnitKilledByPlayer";
        }

        public override CAiCondition Create()
        {
            return new CAiUnitKilledByPlayerCondition();
        }

        /// <summary>
        /// Both parts must hold: HP at or below 0, and the scene recording this unit's ID as killed
        /// by a player. The HP test runs first, so the scene is only asked about units that are
        /// already dead.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            core.unit.IAttributes attr = pUnit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
            return attr[EAttribute.ATTR_HP] <= 0 && CSingletonCore.Instance().Core.Scene.IsUnitKilledByPlayer(pUnit.UnitID);
        }

        protected override bool _Param(string[] oVecArg)
        {
            return true;
        }
    }

    // ReachPointCount(5,20): 检查场景中是否有20个阵营为阵营5的NPC到达了目标点
    public class CAiReachPointCountCondition : CAiCondition
    {
        /// <summary>
        /// Role ID whose arrivals the scene counts, followed by the minimum number needed.
        /// </summary>
        private uint m_RoleID;
        private uint m_Count;
        
        public override string GetName()
        {
            return "ReachPointCount";
        }

        public override CAiCondition Create()
        {
            return new CAiReachPointCountCondition();
        }

        /// <summary>
        /// Passes once the scene's reached-point count for the role reaches the minimum; with
        /// "5;20", a count of 20 or more passes.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (CSingletonCore.Instance().Core.Scene == null)
            {
                return false;
            }

            return CSingletonCore.Instance().Core.Scene.GetReachPointCount(m_RoleID) >= m_Count;

        }

        protected override bool _Param(string[] oVecArg)
        {
            if(oVecArg.Length == 2)
            {
                // TryParse makes bad text return false instead of throwing, unlike most conditions
                // here.
                if (!uint.TryParse(oVecArg[0], out m_RoleID))
                {
                    return false;
                }
                if (!uint.TryParse(oVecArg[1], out m_Count))
                {
                    return false;
                }
                return true;
            }

            return false;
        }
    }

    // RoleCount(0:1,3): 检查场景中角色阵营为角色阵营为0或1的NPC总数是否小于等于3
    public class CAiRoleCountCondition : CAiCondition
    {
        /// <summary>
        /// Inclusive upper limit: the check passes while the total stays at or below it.
        /// </summary>
        ushort m_wCount = 0;
        /// <summary>
        /// An NPC counts if its role ID equals any entry in this list.
        /// </summary>
        List<uint> m_oRoleID = new List<uint>();
        
        public override string GetName()
        {
            return "RoleCount";
        }

        public override CAiCondition Create()
        {
            return new CAiRoleCountCondition();
        }

        /// <summary>
        /// Counts live battle NPCs whose RoleItem.ID is in the list, then, in a room scene, the
        /// role IDs still waiting to be added. It returns false as soon as the running total passes
        /// the limit. For "0:1;3" with two live role-0 NPCs and two pending role-1 NPCs, the fourth
        /// match gives 4 &gt; 3 and returns false.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (CSingletonCore.Instance().Core.Scene == null)
            {
                return false;
            }
            
            List<CUnit> oUnitListTemp = CSingletonCore.Instance().Core.Scene.GetAllBattleNpc();

            ushort wNpcCount = 0;
            for (int i = 0; i < oUnitListTemp.Count; i++)
            {
                for (int j = 0; j < m_oRoleID.Count; j++)
                {
                    if (oUnitListTemp[i].RoleItem.ID == m_oRoleID[j])
                    {
                        wNpcCount++;
                        if (wNpcCount > m_wCount)
                            return false;
                        // Leaving after the first match counts each NPC once, even if its role ID
                        // appears twice in the list.
                        break;
                    }
                }
            }

            // Pending NPCs count only when the scene controller is a CRoomSceneController; other
            // scenes count live NPCs alone.
            CRoomSceneController pRoomCtrl = CSingletonCore.Instance().Core.Scene.SceneController as CRoomSceneController;
            if (pRoomCtrl != null)
            {
                List<uint> oNpcRoleIDTemp = pRoomCtrl.GetAllWaitAdd2Npc();
                for (int i = 0; i < oNpcRoleIDTemp.Count; i++)
                {
                    for (int j = 0; j < m_oRoleID.Count; j++)
                    {
                        if (oNpcRoleIDTemp[i] == m_oRoleID[j])
                        {
                            wNpcCount++;
                            if (wNpcCount > m_wCount)
                                return false;
                            break;
                        }
                    }
                }
            }

            if (wNpcCount <= m_wCount)
                return true;

            return false;

        }

        protected override bool _Param(string[] oVecArg)
        {
            if(oVecArg.Length == 2)
            {
                // The first argument holds role IDs joined by ':', so "0:1" adds 0 and 1 to the
                // list. Any non-number in it returns false.
                string[] oRoleIDTemp = oVecArg[0].Split(':');
                for (int i = 0; i < oRoleIDTemp.Length; i++)
                {
                    uint dwRoleIDTemp = 0;
                    if(!uint.TryParse(oRoleIDTemp[i], out dwRoleIDTemp))
                    {
                        return false;
                    }
                    m_oRoleID.Add(dwRoleIDTemp);
                }

                // The second argument is the limit, parsed as ushort with TryParse.
                if (!ushort.TryParse(oVecArg[1], out m_wCount))
                {
                    return false;
                }
                return true;
            }

            return false;
        }
    }

    // AiHasBuffID(毫米,buffid):判断自己前方指定距离毫米范围内有没有某个buffid
    public class CAiHasBuffIDCondition : CAiCondition
    {
        private ushort buffID;
        /// <summary>
        /// Radius around the unit. Below 0.01 the check looks only at the unit itself.
        /// </summary>
        float checkDis;

        public override string GetName()
        {
            return "HasBuffID";
        }

        public override CAiCondition Create()
        {
            return new CAiHasBuffIDCondition();
        }

        /// <summary>
        /// In radius mode every scene unit within checkDis is searched, including this unit at
        /// distance 0. The first holder of the buff ID makes the result true. It is a plain
        /// distance test, and units exactly at checkDis are included.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (pUnit == null || CSingletonCore.Instance().Core.Scene == null)
                return false;

            // The 0.01 cutoff treats 0 or any tiny or negative distance as "check myself only".
            if(checkDis < 0.01f)
            {
                core.buff.BuffList buffList = pUnit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
                if (buffList == null)
                    return false;

                core.buff.IBuffWrapper buff = buffList.FindBuffByID(buffID);
                return buff != null;
            }
            else
            {
                List<CUnit> oVecUnit = new List<CUnit>(CSingletonCore.Instance().Core.Scene.GetAllUnits());
                for (int i = 0; i < oVecUnit.Count; i++)
                {
                    CUnit pOtherUnit = oVecUnit[i];

                    if (CGeometry2D.Distance(pOtherUnit.Position.Coordinate, pUnit.Position.Coordinate) > checkDis)
                        continue;

                    core.buff.BuffList buffList = pOtherUnit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
                    // Units without a buff list are skipped rather than ending the search.
                    if (buffList == null)
                        continue;

                    core.buff.IBuffWrapper buff = buffList.FindBuffByID(buffID);
                    if (buff != null)
                    {
                        return true;
                    }

                }

                return false;

            }
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 2)
            {
                return false;
            }

            // Distance comes first, then the ushort buff ID.
            checkDis = float.Parse(oVecArg[0]);
            buffID = ushort.Parse(oVecArg[1]);
            return true;
        }
    }

    // AiHasBuffType(毫米,bufftype)：判断自己前方指定距离毫米范围内有没有某个bufftype
    public class CAiHasBuffTypeCondition : CAiCondition
    {
        private uint buffType;
        float checkDis;

        public override string GetName()
        {
            return "HasBuffType";
        }

        public override CAiCondition Create()
        {
            return new CAiHasBuffTypeCondition();
        }

        /// <summary>
        /// Same search as HasBuffID, but a buff matches by type through FindBuffByType.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (pUnit == null || CSingletonCore.Instance().Core.Scene == null)
                return false;

            if (checkDis < 0.01f)
            {
                core.buff.BuffList buffList = pUnit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
                if (buffList == null)
                    return false;

                core.buff.IBuffWrapper buff = buffList.FindBuffByType(buffType);
                return buff != null;
            }
            else
            {
                List<CUnit> oVecUnit = new List<CUnit>(CSingletonCore.Instance().Core.Scene.GetAllUnits());
                for (int i = 0; i < oVecUnit.Count; i++)
                {
                    CUnit pOtherUnit = oVecUnit[i];

                    if (CGeometry2D.Distance(pOtherUnit.Position.Coordinate, pUnit.Position.Coordinate) > checkDis)
                        continue;

                    core.buff.BuffList buffList = pOtherUnit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
                    if (buffList == null)
                        continue;

                    core.buff.IBuffWrapper buff = buffList.FindBuffByType(buffType);
                    if (buff != null)
                    {
                        return true;
                    }

                }

                return false;

            }
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 2)
            {
                return false;
            }

            checkDis = float.Parse(oVecArg[0]);
            // Buff type is parsed as uint, unlike the ushort buff ID.
            buffType = uint.Parse(oVecArg[1]);
            return true;
        }
    }

    // AiHasNoBuffID(毫米,buffid): 判断自己前方指定距离毫米范围内没有某个buffid
    public class CAiHasNoBuffIDCondition : CAiCondition
    {
        private ushort buffID;
        float checkDis;

        public override string GetName()
        {
            return "HasNoBuffID";
        }

        public override CAiCondition Create()
        {
            return new CAiHasNoBuffIDCondition();
        }

        /// <summary>
        /// Inverse of HasBuffID in both modes. In radius mode it is true only when no unit in range
        /// holds the buff. In self mode a missing buff list gives false, not true.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (pUnit == null || CSingletonCore.Instance().Core.Scene == null)
                return false;

            if(checkDis < 0.01f)
            {
                core.buff.BuffList buffList = pUnit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
                if (buffList == null)
                    return false;

                core.buff.IBuffWrapper buff = buffList.FindBuffByID(buffID);
                return buff == null;
            }
            else
            {
                List<CUnit> oVecUnit = new List<CUnit>(CSingletonCore.Instance().Core.Scene.GetAllUnits());
                for (int i = 0; i < oVecUnit.Count; i++)
                {
                    CUnit pOtherUnit = oVecUnit[i];

                    if (CGeometry2D.Distance(pOtherUnit.Position.Coordinate, pUnit.Position.Coordinate) > checkDis)
                        continue;

                    core.buff.BuffList buffList = pOtherUnit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
                    if (buffList == null)
                        continue;

                    core.buff.IBuffWrapper buff = buffList.FindBuffByID(buffID);
                    if (buff != null)
                    {
                        return false;
                    }

                }
                // Reached when nothing in range holds the buff, including the case where no unit
                // is in range.
                return true;


            }
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 2)
            {
                return false;
            }
            checkDis = float.Parse(oVecArg[0]);
            buffID = ushort.Parse(oVecArg[1]);

            return true;
        }

    }

    // AiHasNoBuffType(毫米,bufftype)判断自己前方指定距离毫米范围内没有某个bufftype
    public class CAiHasNoBuffTypeCondition : CAiCondition
    {
        private uint buffType;
        float checkDis;

        public override string GetName()
        {
            return "HasNoBuffType";
        }

        public override CAiCondition Create()
        {
            return new CAiHasNoBuffTypeCondition();
        }

        /// <summary>
        /// Same rules as HasNoBuffID, with buffs matched by type.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (pUnit == null || CSingletonCore.Instance().Core.Scene == null)
                return false;

            if (checkDis < 0.01f)
            {
                core.buff.BuffList buffList = pUnit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
                if (buffList == null)
                    return false;

                core.buff.IBuffWrapper buff = buffList.FindBuffByType(buffType);
                return buff == null;
            }
            else
            {
                List<CUnit> oVecUnit = new List<CUnit>(CSingletonCore.Instance().Core.Scene.GetAllUnits());
                for (int i = 0; i < oVecUnit.Count; i++)
                {
                    CUnit pOtherUnit = oVecUnit[i];

                    if (CGeometry2D.Distance(pOtherUnit.Position.Coordinate, pUnit.Position.Coordinate) > checkDis)
                        continue;

                    core.buff.BuffList buffList = pOtherUnit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
                    if (buffList == null)
                        continue;

                    core.buff.IBuffWrapper buff = buffList.FindBuffByType(buffType);
                    if (buff != null)
                    {
                        return false;
                    }

                }
                return true;


            }
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 2)
            {
                return false;
            }

            checkDis = float.Parse(oVecArg[0]);
            buffType = uint.Parse(oVecArg[1]);
            return true;
        }
    }

    // ReachPoint(坐标X,坐标Y, 距离毫)达到指定坐标点
    public class CAiReachPointCondition : CAiCondition
    {
        private float dstX;
        private float dstY;
        private float disRange;

        public override string GetName()
        {
            return "ReachPoint";
        }

        public override CAiCondition Create()
        {
            return new CAiReachPointCondition();
        }

        /// <summary>
        /// The configured Y value is compared with the unit's Z coordinate, and the boundary
        /// counts: with "0;0;5", a unit exactly 5 away passes, where UnitPosDistance would fail.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (pUnit == null)
            {
                return false;
            }
          
            float fDis = (float)CGeometry2D.Distance(pUnit.Position.Coordinate.m_fX, pUnit.Position.Coordinate.m_fZ, dstX, dstY);
            
            return fDis <= disRange;
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 3)
            {
                return false;
            }
            dstX = float.Parse(oVecArg[0]);
            dstY = float.Parse(oVecArg[1]);
            disRange = float.Parse(oVecArg[2]);

            return true;
        }
    }

    // SceneValueCheck(标识tag,数值,0|1|2)检查场景变量是否为数值(0检查相等1检查大于等于2检查大于)
    public class CAiSceneValueCheckCondition : CAiCondition
    {
        /// <summary>
        /// Key of the scene value, the value compared against, and the comparison mode.
        /// </summary>
        private int keyTag;
        private int countV;
        private int isGreater;

        public override string GetName()
        {
            return "SceneValueCheck";
        }

        public override CAiCondition Create()
        {
            return new CAiSceneValueCheckCondition();
        }

        /// <summary>
        /// Mode 0 tests equality, mode 1 tests scene value &gt;= configured value, and any other
        /// mode tests scene value &gt; configured value.
        /// </summary>
        public override bool Check(CUnit pUnit)
        {
            if (pUnit == null || CSingletonCore.Instance().Core.Scene == null)
            {
                return false;
            }

            // The scene value is read fresh on each Check, so changes made between calls are seen.
            int sceneValue = CSingletonCore.Instance().Core.Scene.GetSceneValue(keyTag);

            if (isGreater == 0)
            {
                return countV == sceneValue;
            }
            else if (isGreater == 1)
            {
                return sceneValue >= countV;
            }

            return sceneValue > countV;

        }

        /// <summary>
        /// Takes three ints in order: key, comparison value, mode. With "7;3;1" and a scene value
        /// of 3 for key 7, Check returns true; with mode 2 it returns false.
        /// </summary>
        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 3)
            {
                return false;
            }
            this.keyTag = int.Parse(oVecArg[0]);
            this.countV = int.Parse(oVecArg[1]);
            this.isGreater = int.Parse(oVecArg[2]);
            
            return true;
        }
    }

    // CheckHeroInRange()
    public class CAiCheckHeroInRangeCondition : CAiCondition
    {
        public override string GetName()
        {
            return "CheckHeroInRange";
        }

        public override CAiCondition Create()
        {
            return new CAiCheckHeroInRangeCondition();
        }

        public override bool Check(CUnit pUnit)
        {
            return false;
        }

        protected override bool _Param(string[] oVecArg)
        {
            return true;
        }
    }
}

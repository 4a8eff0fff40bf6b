/*
 * Drives the battle HUD's off-screen direction indicators. PveArrow is set up once with
 * Initialize, then UpdateArrow is called repeatedly, and a PveUITimer limits the real work to one
 * pass per interval. Each pass walks either the NPC list or the opposing 3v3 team, depending on
 * PVEState's battlefield flag. It keeps one cloned indicator per hidden, distant target in a
 * dictionary and places each on a circle around the HUD center so it points at that target. A
 * separate main arrow points to the next room region or, on the battlefield, to the horse unit,
 * and a selection effect marks the visible AI target.
 */
using UnityEngine;
using System.Collections.Generic;

using BRAVANIA;
using GameCore;

namespace BRAVANIA
{
    /// <summary>
    /// Countdown that reports true once each time at least m_interval seconds of frame time have
    /// built up; Update must be called once per frame for the count to follow real time.
    /// </summary>
    public class PveUITimer
    {
        float m_timer;
        float m_interval;
        public PveUITimer(float interval)
        {
            m_interval = interval;
            // Starts part way through the interval, so the first tick comes after a random 0 to 1
            // interval instead of a full one; with interval 0.3 and a random 0.6 it starts at 0.18
            // and fires about 0.12 s later.
            m_timer = Random.Range(0.0f, 1.0f) * m_interval;
        }
        public bool Update()
        {
            m_timer += Time.deltaTime;
            if (m_timer < m_interval)
            {
                return false;                
            }
            // Resets to zero rather than subtracting the interval, so any overshoot past the
            // interval is dropped and ticks never come in bursts.
            m_timer = 0;
            return true;
        }
    }
    /// <summary>
    /// Owns the indicator GameObjects cloned from the templates made in Initialize; only one of the
    /// two dictionaries is ever created, chosen by the battlefield flag when Initialize runs.
    /// </summary>
    public class PveArrow
    {        
        IndicatorUI m_indicatorUI;
        GameObject m_monsterIndicator;

        /// <summary>
        /// Circle radius for per-target indicators, 1.5 times the radius used by the main arrow.
        /// </summary>
        float m_monsterIndicatorRadius;
        Dictionary<Role, GameObject> m_kMonsterIndicatorList;
        
        Dictionary<CUnit, GameObject> m_unitIndicatorList;
        GameObject m_selectFx;

        PveUITimer m_refreshTimer;
        public PveArrow()
        {
        }

        /// <summary>
        /// Must run before UpdateArrow or any Remove call, since it creates the timer, the
        /// templates and the one dictionary the current mode uses. Expects a child named Indicator
        /// under transform.
        /// </summary>
        public void Initialize(Transform transform)
        {
            // Ticks at a third of the shared UI refresh interval.
            m_refreshTimer = new PveUITimer(PVEState.UI_Refresh_Interval/3);
            m_indicatorUI = new IndicatorUI();
            m_indicatorUI.UI_Root = transform.Find("Indicator").gameObject;
            m_indicatorUI.UI_Arrow = Client.UIProxy.AttachtUI("UI/Battle/Indicator", m_indicatorUI.UI_Root);
            m_indicatorUI.UI_Arrow.SetActive(false);
            m_indicatorUI.UI_Go = m_indicatorUI.UI_Arrow.transform.Find("Indicator").gameObject;
            m_indicatorUI.UI_GoArrow = m_indicatorUI.UI_Arrow.transform.Find("Indicator01").gameObject;

            // Only the dictionary for the current mode exists afterwards; RemoveMonsterArrow and
            // RemoveUnitArrow index theirs directly, so they need the mode to match.
            if (PVEState.Instance.IsBattleField())
            {                
                m_unitIndicatorList = new Dictionary<CUnit, GameObject>();
                Client.UIProxy.SetTexture(m_indicatorUI.UI_Go, "Point_bg02");
            }
            else
            {
                m_kMonsterIndicatorList = new Dictionary<Role, GameObject>();
                Client.UIProxy.SetTexture(m_indicatorUI.UI_Go, "Point_bg01");
            }

            // The root's starting local y gives the arrow radius; it must be read before the root
            // is moved to the origin below, and that origin then becomes the center of both
            // circles. For example, y = 200 gives Radius 200 and a monster radius of 300.
            var tmp = m_indicatorUI.UI_Root.transform.localPosition;
            m_indicatorUI.Radius = tmp.y;
            // Kept inactive as a template; the update methods clone it and parent the clones next
            // to it.
            m_monsterIndicator = Client.UIProxy.AttachtUI("UI/Battle/Indicator_Monster",
                m_indicatorUI.UI_Root);
            m_monsterIndicatorRadius = tmp.y * 1.5f;
            m_monsterIndicator.SetActive(false);
            m_indicatorUI.UI_Root.transform.localPosition = Vector3.zero;
            m_indicatorUI.UI_Root.SetActive(true);

            m_selectFx = ResMgr.Instance.Load("Fx/FX_select") as GameObject;
            m_selectFx.SetActive(false);
        }

        /// <summary>
        /// Picks the dictionary by the current battlefield flag; the other one is left untouched.
        /// </summary>
        public void ClearArrow()
        {
            if (PVEState.Instance.IsBattleField())
            {
                ClearUnitArrow();
            }
            else
            {
                ClearMonsterArrow();
            }
        }

        //monster enter AOI or leave AOI
        public void RemoveArrow(Role role)
        {
            // On the battlefield indicators are keyed by the core unit, so a role without one has
            // nothing to remove.
            if (PVEState.Instance.IsBattleField())
            {
                if (role.CoreUnit != null)
                {
                    RemoveUnitArrow(role.CoreUnit);
                }
            }
            else
            {
                RemoveMonsterArrow(role);
            }
        }

        public void ClearMonsterArrow()
        {
            // Null when Initialize chose battlefield mode, which lets Destroy call both Clear
            // methods.
            if (m_kMonsterIndicatorList == null)
                return;
            
            foreach (var var in m_kMonsterIndicatorList.Values)
            {
                Object.Destroy(var);
            }
            m_kMonsterIndicatorList.Clear();
        }
        public void RemoveMonsterArrow(Role monster)
        {
            // Unknown monsters are ignored, so this can be called for any role on each pass.
            if (m_kMonsterIndicatorList.ContainsKey(monster))
            {
                Object.Destroy(m_kMonsterIndicatorList[monster]);
                m_kMonsterIndicatorList.Remove(monster);
            }
        }

        public void ClearUnitArrow()
        {
            if (m_unitIndicatorList == null)
                return;

            foreach (var var in m_unitIndicatorList.Values)
            {
                Object.Destroy(var);
            }
            m_unitIndicatorList.Clear();
        }

        public void RemoveUnitArrow(CUnit unit)
        {
            if (m_unitIndicatorList.ContainsKey(unit))
            {
                Object.Destroy(m_unitIndicatorList[unit]);
                m_unitIndicatorList.Remove(unit);
            }
        }

        /// <summary>
        /// Call every frame: the timer only advances inside this call, and the indicators are
        /// refreshed only when it fires.
        /// </summary>
        public void UpdateArrow()
        {
            if (null == UserControl.Instance.CurrentHero)
            {
                return;
            }

            if (!m_refreshTimer.Update())
            {
                return;
            }

            // Hidden on each pass; the update below turns it back on only while the AI target is
            // visible, so it follows the target and vanishes when the target dies or goes out of
            // view.
            m_selectFx.SetActive(false);

            if (PVEState.Instance.IsBattleField())
            {
                UpdateForBattleField();
            }
            else
            {
                UpdateForNormal();
            }
        }

        /// <summary>
        /// One pass for normal stages: sync the indicator set with the NPC list, place each
        /// indicator, then point the main arrow at the next room region.
        /// </summary>
        void UpdateForNormal()
        {
            // The hero's current AI target id, compared with each visible NPC's UnitID to place
            // the selection effect.
            uint uiAiTarget = UserControl.Instance.CurrentHero.CoreUnit.UnitAiMgr.GetAiTarget();

            foreach (var npc in BRAVANIA.PVEState.Instance.NPCList)
            {
                if (npc.RoleAttribute.IsDead)
                {
                    if (m_kMonsterIndicatorList.ContainsKey(npc))
                    {
                        
                        GameObject go = m_kMonsterIndicatorList[npc] as GameObject;
                        Object.Destroy(go);
                        m_kMonsterIndicatorList.Remove(npc);
                    }
                }
                else if (!npc.IsVisible())//怪物不可见
                {
                    // Distance uses the horizontal plane only. A hidden NPC closer than 7 units
                    // gets no new indicator, but an existing one is kept because the loop
                    // continues before any removal.
                    float distance = Vector2.Distance(npc.GetHorizontalPosition(), UserControl.Instance.CurrentHero.GetHorizontalPosition());
                    if (distance < 7)
                    {
                        //不需要小箭头
                        continue;
                    }

                    // One indicator per NPC; later passes only reposition it below.
                    if (m_kMonsterIndicatorList.ContainsKey(npc))
                    {
                        continue;
                    }

                    GameObject indArrow = Object.Instantiate(m_monsterIndicator) as GameObject;
                    // Same parent as the template, so it shares the circle center at the root's
                    // origin.
                    indArrow.transform.parent = m_monsterIndicator.transform.parent;

                    indArrow.SetActive(true);

                    m_kMonsterIndicatorList.Add(npc, indArrow);
                }
                else
                {
                    RemoveMonsterArrow(npc);
                    
                    //当前选中的目标
                    if (npc.UnitID == uiAiTarget)
                    {
                        //show sel effect
                        Vector3 hero_pos = npc.GetPosition();
                        // Lifted 0.1 above the target's position.
                        m_selectFx.transform.position = new Vector3(hero_pos.x, hero_pos.y + 0.1f, hero_pos.z);
                        m_selectFx.SetActive(true);
                    }
                }
            }

            if (UserControl.Instance.CurrentHero == null)
            {
                m_indicatorUI.UI_Root.SetActive(false);
                return;
            }

            m_indicatorUI.UI_Root.SetActive(true);
            Vector3 herpos = UserControl.Instance.CurrentHero.Model.transform.position;

            foreach (var item in m_kMonsterIndicatorList)
            {
                GameObject go = item.Value as GameObject;
                Role npc = item.Key as Role;
                // The angle uses world x as screen x and world z as screen y.
                Vector3 npcPos = npc.transform.position;
                float dx = npcPos.z - herpos.z;
                float dy = npcPos.x - herpos.x;

                float rot = Mathf.PI / 2f; //旋转角度
                float tor = 0; //旋转弧度

                if (npcPos.x > herpos.x)
                {
                    rot = -Mathf.PI / 2f;
                }

                // rot picks the half-plane so the -90..90 degree range of atan covers the full
                // circle. Target at +1 x, +1 z: dy 1, dx 1, rot -π/2, tor = -π/4, rotation -45°;
                // after adding π/2 the angle is π/4, placing it at (0.707r, 0.707r), upper right.
                // At -1 x, +1 z: rot π/2, atan gives -π/4, tor π/4, angle 3π/4, upper left.
                tor = rot + Mathf.Atan(dx / dy);

                // 57.29578 converts radians to degrees.
                Quaternion quat = Quaternion.Euler(0, 0, tor * 57.29578f);
                go.transform.rotation = quat;

                // Adding π/2 turns the arrow's rotation into the direction of the point on the
                // circle where it sits.
                tor += Mathf.PI / 2f;
                float x1 = m_monsterIndicatorRadius * Mathf.Cos(tor);
                float y1 = m_monsterIndicatorRadius * Mathf.Sin(tor);
                go.transform.localPosition = new Vector3(x1, y1, 0);

                //准心缩小到比箭头还小
                go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }

            // A next region exists only when the scene controller is a room controller; elsewhere
            // the main arrow stays hidden.
            RoomMapRegion regin = null;
            if (CSingletonCore.Instance().Core.Scene.SceneController is CRoomSceneController)
            {
                CRoomSceneController ctrl = (CRoomSceneController)CSingletonCore.Instance().Core.Scene.SceneController;
                regin = ctrl.GetNextRoomMapRegion();
            }

            if (!CoreProxy.IsStartRegion() && regin != null)
            {
                m_indicatorUI.UI_Arrow.SetActive(true);
                // Region X and Y are turned into a world point on the ground before the angle is
                // taken.
                Vector3 targetPos = SceneUtility.Instance.GetGroundPosition(regin.X, regin.Y);
                Vector3 herpos1 = UserControl.Instance.CurrentHero.Model.transform.position;
                float dx1 = targetPos.z - herpos1.z;
                float dy1 = targetPos.x - herpos1.x;

                float rot = Mathf.PI / 2f; //旋转角度
                float tor = 0; //旋转弧度

                if (targetPos.x > herpos1.x)
                {
                    rot = -Mathf.PI / 2f;
                }

                // When the target is straight ahead or behind on z, the division would be by zero,
                // so the angle is set directly. rot is π/2 here, so dx1 < 0 gives tor = π (bottom
                // of the circle after adding π/2), and otherwise tor = 0 (top).
                if (Mathf.Abs(dy1) <= float.Epsilon)
                {
                    if (dx1 < 0)
                    {
                        tor = rot + Mathf.PI / 2f;
                    }
                    else
                    {
                        tor = rot - Mathf.PI / 2f;
                    }
                }
                else
                {
                    tor = rot + Mathf.Atan(dx1 / dy1);
                }

                Quaternion quat = Quaternion.Euler(0, 0, tor * 57.29578f);
                // The outer arrow keeps no rotation and only moves around the circle; its
                // UI_GoArrow child carries the pointing rotation.
                m_indicatorUI.UI_Arrow.transform.rotation = Quaternion.identity;
                m_indicatorUI.UI_GoArrow.transform.rotation = quat;

                tor += Mathf.PI / 2f;
                float x1 = m_indicatorUI.Radius * Mathf.Cos(tor);
                float y1 = m_indicatorUI.Radius * Mathf.Sin(tor);
                m_indicatorUI.UI_Arrow.transform.localPosition = new Vector3(x1, y1, 0);
            }
            else
            {
                m_indicatorUI.UI_Arrow.SetActive(false);
            }
        }

        /// <summary>
        /// Battlefield version of UpdateForNormal: indicators are keyed by the opposing team's core
        /// units, and the main arrow points at the horse unit instead of a room region.
        /// </summary>
        void UpdateForBattleField()
        {
            uint uiAiTarget = UserControl.Instance.CurrentHero.CoreUnit.UnitAiMgr.GetAiTarget();

            foreach (var coreUnit in PVEState.Instance.Pk3v3Team2)
            {
                Role role = coreUnit.ClientRole as Role;
                // A unit with no client role has no position, so its indicator is dropped.
                if (role == null)
                {
                    RemoveUnitArrow(coreUnit);
                    continue;
                }

                if (role.RoleAttribute.IsDead)
                {
                    RemoveUnitArrow(coreUnit);
                }
                else if (!role.IsVisible())//怪物不可见
                {
                    float distance = Vector2.Distance(role.GetHorizontalPosition(), UserControl.Instance.CurrentHero.GetHorizontalPosition());
                    if (distance < 7)
                    {
                        //不需要小箭头
                        continue;
                    }

                    if (m_unitIndicatorList.ContainsKey(coreUnit))
                    {
                        continue;
                    }

                    GameObject indArrow = Object.Instantiate(m_monsterIndicator) as GameObject;
                    indArrow.transform.parent = m_monsterIndicator.transform.parent;

                    indArrow.SetActive(true);

                    m_unitIndicatorList.Add(coreUnit, indArrow);
                }
                else
                {
                    RemoveUnitArrow(coreUnit);
                    
                    //当前选中的目标
                    if (role.UnitID == uiAiTarget)
                    {
                        //show sel effect
                        Vector3 hero_pos = role.GetPosition();
                        m_selectFx.transform.position = new Vector3(hero_pos.x, hero_pos.y + 0.1f, hero_pos.z);
                        m_selectFx.SetActive(true);
                    }
                }
            }


            if (UserControl.Instance.CurrentHero == null)
            {
                m_indicatorUI.UI_Root.SetActive(false);
                return;
            }

            m_indicatorUI.UI_Root.SetActive(true);
            Vector3 herpos = UserControl.Instance.CurrentHero.Model.transform.position;

            foreach (var item in m_unitIndicatorList)
            {
                GameObject go = item.Value as GameObject;
                var unit = item.Key as CUnit;

                // Entries whose unit has no client role are skipped here and left in the
                // dictionary.
                Role role = unit.ClientRole as Role;
                if (role == null)
                {
                    continue;
                }

                Vector3 npcPos = role.transform.position;
                float dx = npcPos.z - herpos.z;
                float dy = npcPos.x - herpos.x;

                float rot = Mathf.PI / 2f; //旋转角度
                float tor = 0; //旋转弧度

                if (npcPos.x > herpos.x)
                {
                    rot = -Mathf.PI / 2f;
                }

                tor = rot + Mathf.Atan(dx / dy);

                Quaternion quat = Quaternion.Euler(0, 0, tor * 57.29578f);
                go.transform.rotation = quat;

                tor += Mathf.PI / 2f;
                float x1 = m_monsterIndicatorRadius * Mathf.Cos(tor);
                float y1 = m_monsterIndicatorRadius * Mathf.Sin(tor);
                go.transform.localPosition = new Vector3(x1, y1, 0);

                //准心缩小到比箭头还小
                go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }

            Role horse = null;
            if (PVEState.Instance.HorseUnit != null)
            {
                horse = PVEState.Instance.HorseUnit.ClientRole as Role;
            }
            
            // The main arrow shows only while the horse unit has a client role that is not
            // visible; it uses the same angle math as the room-region arrow, with the hero
            // position read once above.
            if (horse != null && !horse.IsVisible())
            {
                m_indicatorUI.UI_Arrow.SetActive(true);
                Vector3 targetPos = horse.transform.position;
                Vector3 herpos1 = herpos;
                float dx1 = targetPos.z - herpos1.z;
                float dy1 = targetPos.x - herpos1.x;

                float rot = Mathf.PI / 2f; //旋转角度
                float tor = 0; //旋转弧度

                if (targetPos.x > herpos1.x)
                {
                    rot = -Mathf.PI / 2f;
                }

                if (Mathf.Abs(dy1) <= float.Epsilon)
                {
                    if (dx1 < 0)
                    {
                        tor = rot + Mathf.PI / 2f;
                    }
                    else
                    {
                        tor = rot - Mathf.PI / 2f;
                    }
                }
                else
                {
                    tor = rot + Mathf.Atan(dx1 / dy1);
                }

                Quaternion quat = Quaternion.Euler(0, 0, tor * 57.29578f);
                m_indicatorUI.UI_Arrow.transform.rotation = Quaternion.identity;
                m_indicatorUI.UI_GoArrow.transform.rotation = quat;

                tor += Mathf.PI / 2f;
                float x1 = m_indicatorUI.Radius * Mathf.Cos(tor);
                float y1 = m_indicatorUI.Radius * Mathf.Sin(tor);
                m_indicatorUI.UI_Arrow.transform.localPosition = new Vector3(x1, y1, 0);
            }
            else
            {
                m_indicatorUI.UI_Arrow.SetActive(false);
            }
        }

        /// <summary>
        /// Destroys every indicator in both modes, plus the main arrow, the template and the
        /// selection effect.
        /// </summary>
        public void Destroy()
        {
            ClearMonsterArrow();
            ClearUnitArrow();
            Object.Destroy(m_indicatorUI.UI_Arrow);
            Object.Destroy(m_monsterIndicator);
            Object.Destroy(m_selectFx);
        }
    }
}

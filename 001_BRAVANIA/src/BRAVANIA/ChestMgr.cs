/*
 * Spawns item-drop chests and runs each one through a fixed-step animation. A chest hops on the
 * ground, opens, shows a UI icon of the dropped item, and the icon slides to the box icon on
 * screen before the chest removes itself. ChestMgr holds the chest list, the shared model template
 * and the target position, and each Chest reads these through its Mgr reference. Initialize must
 * run before AddChest, because AddChest reads the box transforms and the list.
 */
using System.Collections.Generic;

using UnityEngine;

namespace BRAVANIA
{
    public class ChestMgr
    {
        public void Initialize(Transform root)
        {
            m_root = root;
            m_chestList = new List<Chest>();
            var core = GameCore.CSingletonCore.Instance().Core;
            var m = core.Scene.MapCfg;
            m_dropInfo = core.GetBattleDrop(m.ID);
            m_box = m_root.Find("Box");
            m_boxIcon = m_root.Find("Box/Icon");
        }

        public void AddChest(Vector3 pos, uint dwItemID)
        {
            // The icon's destination is recomputed on every spawn as the box's local position plus
            // its icon's offset; chests in flight read it each step through Mgr.
            PropTarget = m_box.localPosition + m_boxIcon.localPosition;
            GameObject go = new GameObject("chest" + m_chestList.Count);
            go.transform.position = pos;
            Quaternion rot = Quaternion.Euler(0, 180, 0);
            go.transform.rotation = rot;
            Chest c = go.AddComponent<Chest>();
            c.Mgr = this;
            c.m_dwItemID = dwItemID;
            // The horizontal velocity has magnitude multi, because sine squared plus cosine
            // squared is 1, and its direction is a pseudo-random angle of multi*100 radians. For
            // example, multi 1 gives about (-0.51, 0, 0.86).
            float multi = UnityEngine.Random.Range(0.5f, 2f);
            c.Velocity = Vector3.zero;
            c.Velocity.x = Mathf.Sin(multi * 100) * multi;
            c.Velocity.z = Mathf.Cos(multi * 100) * multi;
            m_chestList.Add(c);
        }

        /// <summary>
        /// Destroying the chest's object triggers Chest.OnDestroy, which also destroys its icon and
        /// effect.
        /// </summary>
        public void RemoveChest(Chest chest)
        {
            m_chestList.Remove(chest);
            MonoBehaviour.Destroy(chest.gameObject);
        }

        List<Chest> m_chestList;
        Transform m_root;
        Transform m_box;
        Transform m_boxIcon;
        BattleDropInfo m_dropInfo;
        public GameObject ChestModel;
        public GameObject UIIcon;
        public Vector3 PropTarget = Vector3.zero;

        public static string ModelAniName = "Char/GD_chest01_A/GD_chest01_A_anim";
        public static string ModelSkinName = "Char/GD_chest01_A/GD_chest01_A_skin";
        public static string UIIcomName = "UI/Widget/Item";
    }

    /// <summary>
    /// Fixed-step state machine: jump until the drop animation ends, idle for FlyTime, open and
    /// play the hit effect, show the icon after 0.3 seconds, then fly it for FlyTime and remove the
    /// chest.
    /// </summary>
    public class Chest : MonoBehaviour
    {
        const float FlyTime = 1f;

        /// <summary>
        /// Each chest gets its own clone of the shared model. If the item's icon cannot be found,
        /// the chest removes itself before any icon is created.
        /// </summary>
        void Start()
        {
            m_eState = EChestState.jump;
            m_timer = 0;

            Model = LoadResource();
            Model.transform.parent = transform;
            Model.transform.localPosition = Vector3.zero;
            Model.transform.localRotation = Quaternion.identity;
            if (ResMgr.UseAbMode || BRAVANIA.Role.ForceLightProbe)
            {
                for (int i = 0; i < Model.transform.childCount; ++i)
                {
                    Transform child = Model.transform.GetChild(i);
                    if (child.gameObject.GetComponent<Renderer>() != null)
                    {
                        child.gameObject.renderer.useLightProbes = true;
                    }
                }
            }

            m_animation = Model.GetComponent<Animation>();
            m_animation.Play("bout_001");

            var item = Player.Instance.GetItemMgr().GetItem(m_dwItemID);
            var icon = BRAVANIA.Data.IconTable.Instance.GetIcon((int)item.m_dwIconID);
            if (icon == null)
            {
                Logger.LogError(string.Format("Icon id {0} is invalid", item.m_dwIconID));
                Mgr.RemoveChest(this);
                return;
            }
            m_icon = Client.UIProxy.AttachtUI(ChestMgr.UIIcomName);

            m_icon.transform.Find("Att").gameObject.SetActive(false);
            m_icon.transform.Find("Number01").gameObject.SetActive(false);
            m_icon.transform.Find("Number02").gameObject.SetActive(false);
            // The icon is created hidden and only shown in the open state.
            m_icon.SetActive(false);

            Client.UIProxy.SetTexture(m_icon.transform.Find("Icon").gameObject, icon.Name);
            Client.UIProxy.SetTexture(m_icon.transform.Find("bg").gameObject, BRAVANIA.Data.IconTable.Instance.GetIcon((int)item.m_dwQualityIconID).Name);
        }

        /// <summary>
        /// Runs once per physics step, so every timer here advances by the fixed delta rather than
        /// frame time.
        /// </summary>
        void FixedUpdate()
        {
            if (m_icon == null)
            {
                Mgr.RemoveChest(this);
                return;
            }

            if (m_eState == EChestState.jump)
            {
                Vector3 pos = transform.position + Velocity * Time.fixedDeltaTime;
                // Moves by velocity while keeping the chest on the ground by taking the height
                // from the ground position at the new x and z.
                transform.position = SceneUtility.Instance.GetGroundPosition(pos.x, pos.z);
                if (!m_animation.IsPlaying("bout_001"))
                {
                    m_timer = 0;
                    m_eState = EChestState.idle;
                    m_animation.Play("idle");
                }
            }
            else if (m_eState == EChestState.idle)
            {
                m_timer += Time.fixedDeltaTime;
                if (m_timer >= FlyTime)
                {
                    m_timer = 0;
                    m_eState = EChestState.open;
                    m_animation.Play("hit");
                    m_fx = ResMgr.Instance.Load("Fx/FX_drop_xiangzi") as GameObject;
                    m_fx.transform.position = transform.position;
                }
            }
            else if (m_eState == EChestState.open)
            {
                // The model is hidden as soon as the hit animation ends; the fly state repeats
                // this check in case the animation outlasts the 0.3-second wait.
                if (!m_animation.IsPlaying("hit"))
                {
                    Model.SetActive(false);
                }
                m_timer += Time.fixedDeltaTime;
                if (m_timer >= 0.3f)
                {
                    m_icon.SetActive(true);
                    if (null == Camera.main)
                    {
                        // With no main camera there is no start position, so the timer is set to
                        // FlyTime and the fly state removes the chest on its next step.
                        m_timer = FlyTime;
                    }
                    else
                    {
                        var worldPos = Camera.main.WorldToScreenPoint(transform.position);
                        m_startPosition = UserControl.Instance.ScreenToUI(worldPos);
                        m_timer = 0;
                    }
                    m_eState = EChestState.fly;
                }
            }
            else if (m_eState == EChestState.fly)
            {
                if (!m_animation.IsPlaying("hit"))
                {
                    Model.SetActive(false);
                }
                m_timer += Time.fixedDeltaTime;
                if (m_timer >= FlyTime)
                {
                    Mgr.RemoveChest(this);
                }
                else
                {
                    if (m_icon != null)
                    {
                        // Linear slide from the start position to the target; for example, at a
                        // timer of 0.5 with FlyTime 1 the icon is halfway.
                        m_icon.transform.localPosition = m_startPosition + (Mgr.PropTarget - m_startPosition) * m_timer / FlyTime;
                    }
                }
            }
        }

        void OnDestroy()
        {
            Destroy(m_icon);
            Destroy(m_fx);
        }

        /// <summary>
        /// The first call builds the shared template: the skin's children are moved under the
        /// animation object, the empty skin shell is destroyed, and the template is kept inactive.
        /// Every call then returns an active clone.
        /// </summary>
        GameObject LoadResource()
        {
            if (Mgr.ChestModel == null)
            {
                var ani = ResMgr.Instance.Load(ChestMgr.ModelAniName) as GameObject;
                var skn = ResMgr.Instance.Load(ChestMgr.ModelSkinName) as GameObject;
                // Children are copied to a list first because changing their parent while looping
                // over the transform would change the set being looped over.
                var list = new List<Transform>();
                foreach (Transform t in skn.transform)
                {
                    list.Add(t);
                }
                foreach (Transform t in list)
                {
                    t.parent = ani.transform;
                }
                Destroy(skn);
                Mgr.ChestModel = ani;
                Mgr.ChestModel.SetActive(false);
            }

            GameObject go = Instantiate(Mgr.ChestModel) as GameObject;
            go.SetActive(true);
            return go;
        }

        public enum EChestState : int
        {
            none = 0,
            jump = 1,
            idle = 2,
            open = 3,
            fly = 4
        }

        public uint m_dwItemID;
        EChestState m_eState;
        float m_timer;
        public Vector3 Velocity = Vector3.zero;
        Vector3 m_startPosition = Vector3.zero;
        public ChestMgr Mgr;
        public GameObject Model;
        Animation m_animation;
        GameObject m_icon;
        GameObject m_fx;
    }
}

/*
 * Shows a character or weapon model in the UI that the user can spin by dragging; tapping a
 * character plays a random display action with its sound. Start adds a CharacterController to the
 * model so raycasts can hit it. Update reads touch on Android and iPhone and the mouse elsewhere,
 * and turns the input into tap, drag and finish flags. A drag rotates the model, and a tap plays
 * an action, only when the press began on the model as judged by IsHitRole.
 */
using UnityEngine;

using BRAVANIA;
using BRAVANIA.Data;
namespace BRAVANIA
{
    public class UIRoleAni : MonoBehaviour
    {
        /// <summary>
        /// Row in DisplayActionTable that supplies the default action and the action and audio
        /// lists.
        /// </summary>
        public int RoleID = 1;
        /// <summary>
        /// Fashion config ID; a config with an action or audio name replaces the random pick for
        /// that part.
        /// </summary>
        public uint FashionID = 0;
        public bool IsWeaponMode = false;
        public string LayerName = "NGUI";
        public float RotateSpeed = 100.0f;
        public bool EnableAutoRotate = false;

        public GameObject Model = null;

        /// <summary>
        /// Screen position where the current press started, used to tell a tap (release within 10
        /// pixels) from a drag.
        /// </summary>
        private Vector3 m_startPos = Vector3.zero;

        private CharacterController m_controller = null;
        private Animation m_ani = null;
        /// <summary>
        /// Y angle in degrees; the model is rotated to its negative. It starts at 180 for
        /// characters.
        /// </summary>
        private float m_rotationY = 0;
        /// <summary>
        /// True when the current press started on the model; cleared when the press ends.
        /// </summary>
        private bool m_hitRole = false;
        private DisplayActionItem m_item = null;
        private FashionCfg m_fashionCfg = null;

        private Camera m_Camera = null;
        /// <summary>
        /// Cooldown in seconds after a tap action; taps are ignored until it reaches zero.
        /// </summary>
        private float m_playInterval = 0;

        void Start()
        {
            m_Camera = Client.UIProxy.FindCameraForLayer(gameObject.layer);

            // A CharacterController is a collider, so IsHitRole has something on the model itself
            // to hit.
            m_controller = Model.AddComponent<CharacterController>();
            m_controller.radius = 0.8f;
            m_controller.center = new Vector3(0.0f, 1.0f, 0.0f);

            if (!IsWeaponMode)
            {
                m_ani = Model.GetComponent<Animation>();
                m_item = DisplayActionTable.Instance.GetRoleDisplayAction(RoleID);
                m_fashionCfg = GameCore.CSingletonCore.Instance().Core.TableMgr.FashionTable.GetFashionCfg(FashionID);
                m_rotationY = 180;
                m_ani.CrossFade(m_item.DefaultAction);
            }
            else
            {
                // Weapon mode uses no animation; it only sets the local z of the Dummy001/Dummy002
                // child to zero when that child exists.
                Transform weaponLeftTransform = Model.transform.Find("Dummy001/Dummy002");
                if(weaponLeftTransform != null)
                {
                    weaponLeftTransform.localPosition = new Vector3(weaponLeftTransform.localPosition.x, 
                                                                    weaponLeftTransform.localPosition.y,
                                                                    0.0f);
                }
            }
        }

        void OnEnable()
        {
            // OnEnable runs before Start on the first enable, while m_ani is still null, so this
            // only snaps back to the default action on later re-enables.
            if (!IsWeaponMode && m_ani != null)
            {
                m_ani.CrossFade(m_item.DefaultAction, 0f);
            }
        }

        void Update()
        {
            if (m_Camera != null)
            {
                Vector3 p = Vector3.zero;
                bool btouchEnd = false;
                bool btouchMove = false;
                bool btouchFinish = false;

                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if (Input.touchCount == 1)
                    {
                        Touch touch = Input.GetTouch(0);
                        if (touch.phase == TouchPhase.Began)
                        {
                            m_startPos = Input.GetTouch(0).position;
                            m_hitRole = IsHitRole(m_startPos);
                        }

                        // A release within 10 pixels of the press counts as a tap at the press
                        // position; any release ends the press.
                        if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
                        {
                            if (Vector3.Distance(m_startPos, Input.GetTouch(0).position) < 10f)
                            {
                                p = m_startPos;
                                btouchEnd = true;
                            }

                            btouchFinish = true;
                        }

                        if (Input.GetTouch(0).phase == TouchPhase.Moved && !btouchEnd)
                        {
                            p = Input.GetTouch(0).position;
                            btouchMove = true;
                        }
                    }
                }
                else
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        m_startPos = Input.mousePosition;
                        m_hitRole = IsHitRole(m_startPos);
                    }

                    if (Input.GetMouseButtonUp(0))
                    {
                        if (Vector3.Distance(m_startPos, Input.mousePosition) < 10f)
                        {
                            p = m_startPos;
                            btouchEnd = true;
                        }

                        btouchFinish = true;
                    }

                    if (Input.GetMouseButton(0) && !btouchEnd)
                    {
                        p = Input.mousePosition;
                        btouchMove = true;
                    }
                }

                if (btouchMove && m_hitRole)
                {
                    // Drag rotation follows horizontal pointer movement at 20 degrees per axis
                    // unit.
                    m_rotationY += Input.GetAxis("Mouse X") * 20;
                    Model.transform.rotation = Quaternion.Euler(0, -m_rotationY, 0);
                }

                // A tap plays only while the default action is running, so actions do not cut each
                // other off. Without a fashion audio, the same random index picks the audio, so
                // AudioList needs at least as many entries as ActionList.
                if (btouchEnd && m_hitRole && !IsWeaponMode && m_ani.IsPlaying(m_item.DefaultAction) && m_playInterval <= 0)
                {
                    int num = Random.Range(0, m_item.ActionList.Count);
                    if (m_fashionCfg != null && !string.IsNullOrEmpty(m_fashionCfg.m_strAction))
                        m_ani.CrossFade(m_fashionCfg.m_strAction);
                    else
                        m_ani.CrossFade(m_item.ActionList[num]);
                    m_ani.CrossFadeQueued(m_item.DefaultAction);

                    if (m_fashionCfg != null && !string.IsNullOrEmpty(m_fashionCfg.m_strAudio))
                        AudioManager.Instance.Play(m_fashionCfg.m_strAudio, 1f);
                    else
                        AudioManager.Instance.Play(m_item.AudioList[num], 1f);

                    m_playInterval = 0.3f;
                }

                // Auto-rotation at RotateSpeed degrees per second; for example, 100 at 60 frames
                // per second turns about 1.7 degrees per frame. It pauses during a drag.
                if (EnableAutoRotate && !btouchMove)
                {
                    m_rotationY += RotateSpeed * Time.deltaTime;
                    Model.transform.rotation = Quaternion.Euler(0, -m_rotationY, 0);
                }

                if (btouchFinish)
                {
                    m_hitRole = false;
                }
                // The cooldown counts down every frame and stops at zero.
                m_playInterval -= Time.deltaTime;
                m_playInterval = Mathf.Max(0, m_playInterval);
            }
        }

        /// <summary>
        /// True only when the model is the closest hit on LayerName's layer. A hit at 3 on the
        /// model and 5 elsewhere gives true; the reverse gives false. Equal distances count as a
        /// hit.
        /// </summary>
        bool IsHitRole(Vector3 pos)
        {
            bool bRes = false;
            float fDis = float.MaxValue;
            float fRoleDis = 0.0f;
            Ray ray = m_Camera.ScreenPointToRay(pos);
            int mask = 1 << LayerMask.NameToLayer(LayerName);
            RaycastHit[] hits = Physics.RaycastAll(ray, float.PositiveInfinity, mask);
            foreach (var hit in hits)
            {
                float dis = hit.distance;
                if (dis < fDis)
                {
                    fDis = dis;
                }
                if (Model == hit.collider.gameObject)
                {
                    bRes = true;
                    fRoleDis = dis;
                }
            }
            if (bRes && fRoleDis == fDis)
            {
                return true;
            }

            return false;
        }
    }
}

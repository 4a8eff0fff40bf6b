/*
 * Turns player touches into hero movement and sends the hero's current goal to the core on every
 * enabled frame that is not cut short. Use the single shared instance: Init must attach the
 * on-screen stick, and CurrentHero must be set before Update runs while enabled. Update runs a
 * small state machine. While idle it tries the joystick, then a double tap, then a single tap.
 * Once the stick is engaged it stays in joystick mode until the stick is released, and then it
 * stops the hero. Disabling input hides the stick and resets the hero's last move angle.
 */
using UnityEngine;
using GameCore;

namespace BRAVANIA
{
	public class UserControl
	{
        public enum EControlMode
        {
            eNone,
            eJoystick,
            eClick,
            eDoubleClick,
        }

		public static readonly UserControl Instance = new UserControl();
        private static bool m_enable = true;
        /// <summary>
        /// Write-only switch backed by a static flag. Turning it off sets the hero's last move
        /// angle to positive infinity and hides the stick, so no stale direction carries over.
        /// Update also keeps the stick hidden on every disabled frame.
        /// </summary>
        public bool Enable
		{
            set
            {
                m_enable = value;
                if(value==false)
                {
                    if (CurrentHero != null)
                    {
                        CurrentHero.Move.m_lastAngle = float.PositiveInfinity;
                    }
                    if (null != m_joystick && m_joystick.activeInHierarchy)
                    {
                        m_joystick.SetActive(false);
                    }
                }
            }
        }
        private Role currentHero;
        /// <summary>
        /// Setting null hides the stick. Setting a hero does not show it; CheckJoystick does that
        /// on the next stick touch.
        /// </summary>
        public Role CurrentHero
        {
            get
            {
                return currentHero;
            }
            set
            {
                currentHero = value;
                if (value == null)
                {
                    if (m_joystick != null && m_joystick.activeSelf == true)
                    {
                        m_joystick.SetActive(false); 
                    }
                }

            }
        }
		
		/// <summary>
		/// Only this class changes the mode, and it only moves between eNone and eJoystick. Double
		/// and single taps act at once without entering a mode.
		/// </summary>
		private EControlMode m_controlMde = EControlMode.eNone;
		private GameObject m_joystick = null;
		
		/// <summary>
		/// Attaches the hand-point prefab under the given transform and keeps its HandPoint child,
		/// which starts hidden. CheckJoystick moves that child's child at index 1 as the knob.
		/// </summary>
		public void Init(Transform transform)
		{
			GameObject lol = Client.UIProxy.AttachtUI("UI/Battle/HandPoint", transform.gameObject);
			m_joystick = lol.transform.Find("HandPoint").gameObject;
			
			m_joystick.SetActive(false);
		}
		
		public void Update()
		{
            if (!m_enable)
            {
                if (null != m_joystick && m_joystick.activeSelf)
                {
                    m_joystick.SetActive(false); 
                }
                return;
            }

			// Idle: the checks run in priority order and stop at the first one that reports
			// handled input, so a drag wins over a double tap and a double tap over a single tap.
			// Each such return also skips the target upload below for this frame.
			if(m_controlMde == EControlMode.eNone)
			{
                if (CheckJoystick())
                {
                    m_controlMde = EControlMode.eJoystick;
                    return;
                }
                if (CheckDoubleClick())
                {
                    return;
                } 
                if (CheckClick())
                {
                    return;
                }
			}
			else if(m_controlMde == EControlMode.eJoystick)
			{
				// Stick released: stop the stick-driven movement, reset the last angle and go back
				// to idle, so taps are checked again on the next frame.
				if(CheckJoystick())
                { 

                }
                else
                {
                    CurrentHero.Move.PrepareStop();
                    CurrentHero.Move.JoyStickStopAround();
                    if (CurrentHero != null)
                    {
                        CurrentHero.Move.m_lastAngle = float.PositiveInfinity;
                    }
					m_controlMde = EControlMode.eNone;                    
				}
                 
			}
            // Sends where the hero is heading. With a move target, that is the final waypoint if a
            // path exists, or else the target's own position. Without a target it is the final
            // waypoint. With neither, it is the hero's own position, so the hero holds in place.
            if (CurrentHero.Move.MoveTarget != null)
            {
                if (CurrentHero.Move.WayPoint == null || CurrentHero.Move.WayPoint.Count == 0)
                {
                    CoreProxy.SetUploadTarget(CurrentHero.GetHorizontalPosition(), CurrentHero.Move.MoveTarget, CurrentHero.Move.MoveTarget.Position, CurrentHero.Move.IsMoveByDir);
                }
                else
                {
                    CoreProxy.SetUploadTarget(CurrentHero.GetHorizontalPosition(), CurrentHero.Move.MoveTarget, CurrentHero.Move.WayPoint[CurrentHero.Move.WayPoint.Count - 1], CurrentHero.Move.IsMoveByDir);
                } 
            }
            else if (CurrentHero.Move.WayPoint != null && CurrentHero.Move.WayPoint.Count != 0)
            {
                CoreProxy.SetUploadTarget(CurrentHero.GetHorizontalPosition(), null, CurrentHero.Move.WayPoint[CurrentHero.Move.WayPoint.Count - 1], true);
            }
            else
            {
                CoreProxy.SetUploadTarget(CurrentHero.GetHorizontalPosition(), null, CurrentHero.GetHorizontalPosition(), true);
            } 
		}
		
		/// <summary>
		/// Returns true only while the stick is pushed past its dead zone, after steering the hero.
		/// Returns false when there is no main camera.
		/// </summary>
		private bool CheckJoystick()
		{
			if(null == Camera.main)
				return false;
			
			float degree;
            Vector2 joyPanelPos, joyStickPos;
            bool isJoyStickPosActive = BRAVANIAInput.GetJoystick(out degree, out joyPanelPos, out joyStickPos);
			
			if(isJoyStickPosActive)
            {
				if(m_joystick != null)
				{
					if(!m_joystick.activeInHierarchy) m_joystick.SetActive(true);
					
					// The stick panel is placed where the touch began, converted from screen
					// pixels to UI units.
					m_joystick.transform.localPosition = ScreenToUI(joyPanelPos);

                    // The knob offset is the drag converted to UI units and measured from the
                    // panel's position.
                    Vector3 diff = ScreenToUI(joyStickPos) - ScreenToUI(joyPanelPos);
                    Vector3 dir = diff.normalized;
                    float diffMagnitude=diff.magnitude;

                    Transform stick = m_joystick.transform.GetChild(1);
                    stick.localPosition = dir * diffMagnitude;

                    // Dead zone: a knob offset with squared length below 200, about 14.1 UI units,
                    // counts as not pushed, although the stick stays visible. This check runs only
                    // when the stick object exists.
                    if (stick.localPosition.sqrMagnitude < 200f)
					{
						isJoyStickPosActive=false;
					}
				}
			}
			else
			{
				if(null != m_joystick && m_joystick.activeInHierarchy)
					m_joystick.SetActive(false);
			}
			
			if(isJoyStickPosActive)
			{
				// The stick angle is relative to the camera, so the camera's yaw is added. A yaw
				// of 90 and a stick angle of 30 give a world heading of 120 degrees.
				float fDegree = Camera.main.transform.rotation.eulerAngles.y + degree;
				CoreProxy.OnJoyStickFire(fDegree);
				{
                    CurrentHero.Move.StopHitBack();

                    // In free skill-charge AI the hero turns to face the heading and moves by that
                    // angle, instead of using the normal directional move.
                    if (CurrentHero.CoreUnit != null && 
                        CurrentHero.CoreUnit.UnitAiMgr != null && 
                        CurrentHero.CoreUnit.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE && 
                        CurrentHero.CoreUnit.UnitAiMgr.SkillChargeAiCtrl != null && 
                        CurrentHero.CoreUnit.UnitAiMgr.SkillChargeAiCtrl.m_Type == ESkillChargeType.ESCT_FREE)
                    {
                        CoreProxy.ChangeFaceByDir(fDegree);
                        CurrentHero.Move.TryMoveByLastAngle(fDegree);
                        CoreProxy.OnPlayerOperate(CurrentHero.UnitID, EMoveState.MOVE_STATE_DIR, true);
                        return true;
                    }

                    CurrentHero.Move.TryMoveByDir(fDegree, true);
                    CoreProxy.OnPlayerOperate(CurrentHero.UnitID, EMoveState.MOVE_STATE_DIR, true);
					

					return true;
				}
			}
            else if (null != CurrentHero)
            {
                CurrentHero.Move.m_lastAngle = float.PositiveInfinity;   
            }

            // Reached only when the stick is not pushed: a hero in free skill charge keeps moving
            // along its last charge direction.
            if (CurrentHero.CoreUnit != null && CurrentHero.CoreUnit.UnitAiMgr != null && CurrentHero.CoreUnit.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE && CurrentHero.CoreUnit.UnitAiMgr.SkillChargeAiCtrl != null && CurrentHero.CoreUnit.UnitAiMgr.SkillChargeAiCtrl.m_Type == ESkillChargeType.ESCT_FREE)
            {
                CurrentHero.Move.TryMoveByLastAngle(CurrentHero.CoreUnit.UnitAiMgr.m_fLastChargeDir);
            }

			return false;
		}

		/// <summary>
		/// On touch release, a hit on the Monster layer makes that unit the priority attack target.
		/// A ground hit then turns a skill-charging hero toward the point and returns false; for
		/// any other hero it returns true. Returns false with no main camera or no ground hit.
		/// </summary>
		private bool CheckClick()
		{
			if(null == Camera.main)
				return false;
			
			Vector3 result = Vector3.zero;
			
			if(BRAVANIAInput.GetTouchEnd(out result.x, out result.y))
			{
				if(null != Camera.main)
				{
					bool bIsOnMonster = false;
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay(result);
					if( Physics.Raycast(ray,out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Monster")) )
					{
                        Role role = hit.collider.gameObject.GetComponent<Role>();
                        if (role.CoreUnit != null)
                        {
                            CoreProxy.SelectPriorityAttack(role.CoreUnit.UnitID);
                            bIsOnMonster = true;
                        }
					}
					
					Vector2 vec2 = Vector2.zero;
					if (SceneUtility.Instance.GetScreenPointRaycast(result,out vec2))
					{
                        if (currentHero.CoreUnit.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE)
                        {
                            CoreProxy.ChangeFaceByPoint(vec2);
                            return false;
                        }
                        else
                        {
                            return true;
                        }

					}
				}
			}
			
			return false;
		}

        /// <summary>
        /// Double taps are ignored on PVP maps, and while a skill button exists with its dodge
        /// hidden. A double tap that hits the ground first stops skills. A skill-charging hero then
        /// returns false. A casting hero that may not move or double-click with the skill, and
        /// whose CheckSKillBeforeDoubleClick fails, has the tap stored as a charge offset from the
        /// hero instead. Otherwise the hero starts a double-click move and the method returns true.
        /// </summary>
        private bool CheckDoubleClick()
        {
            if (PVEState.Instance.IsPVPMap())
            {
                return false;
            }

            SkillButton skillBtn = PVEState.Instance.GetSkillButton();
            if (skillBtn != null && skillBtn.IsDodgenVisible() == false)
            {
                return false;
            }

            Vector3 result = Vector3.zero;
            if (BRAVANIAInput.GetTouchDouble(out result.x, out result.y))
            {
                Vector2 vec = Vector2.zero;
                if (SceneUtility.Instance.GetScreenPointRaycast(result, out vec))
                {
                    CurrentHero.Move.StopAllSkillBeforeDoubleClick();

                    if (currentHero.CoreUnit.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE)
                    {
                        return false;
                    }
                    if (currentHero.CoreUnit.UnitAiMgr.IsCasting())
                    {
                        if (!CurrentHero.CoreUnit.UnitAiMgr.CanMoveWithSkill || !CurrentHero.CoreUnit.UnitAiMgr.CanDoubleClickWithSkill)
                        {
                            if (!CurrentHero.CoreUnit.UnitAiMgr.CheckSKillBeforeDoubleClick())
                            {
                                CoreProxy.RegisterChargePoint(vec - CurrentHero.GetHorizontalPosition());
                                return false;
                            }
                        }
                    }

                    CurrentHero.Move.StartMoveByDoubleClick(vec);
                    return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Maps a screen point to UI units centred on the screen, scaled so the screen width spans
		/// 2048 units; the height uses the same factor. On a 1024x768 screen the centre (512,384)
		/// becomes (0,0) and the corner (1024,768) becomes (1024,768).
		/// </summary>
		public Vector3 ScreenToUI(Vector3 scr)
		{
			float num = 0;
			
			float ratio = (float)UnityEngine.Screen.width * 1.0f/(float)UnityEngine.Screen.height;
			num = 2048.0f / (float)UnityEngine.Screen.width;
			
			return new Vector3((scr.x - UnityEngine.Screen.width/2.0f) * num, (scr.y - UnityEngine.Screen.height/2.0f) * num, 0);
		}
	}
}

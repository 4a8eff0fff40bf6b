/*
 * Singleton that layers temporary camera effects on top of the GameCamera found on Camera.main:
 * shakes, push-ins, spirals, hidden monsters and a darkened scene. The shake, push and spiral
 * coroutines share three offset fields: a distance offset, a rotation offset and a position
 * offset. Every frame, each coroutine writes the whole set to the camera, passing along the other
 * effects' current values, so a shake can run on top of a push or a spiral. Prepare looks up the
 * camera lazily and must succeed before any effect touches it. Reset stops everything and zeroes
 * the offsets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace BRAVANIA
{
    //整个游戏唯一的一个摄像机管理器
    public class CameraManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so callers see null when no manager exists.
        /// </summary>
        public static CameraManager Instance;
        // 摄像机
        private GameCamera m_camera;
        // 摄像机看向主角时的默认方位
        private float m_cameraDistance = 13.0f;
        /// <summary>
        /// Base distance and rotation are captured from the camera when a push or spiral starts,
        /// and every offset is measured from them.
        /// </summary>
        private Vector2 m_cameraRotation = Vector2.zero;
        // 摄像机偏移参数
        private float m_distanceOffset;
        /// <summary>
        /// Current offsets held by the push and spiral effects. They persist after a push ends, so
        /// later shakes keep the pushed framing.
        /// </summary>
        private Vector2 m_rotationOffset = Vector2.zero;
        private Vector3 m_positionOffset = Vector3.zero;
        // 震动状态
        private bool m_isShake;
        // 旋转状态
        private bool m_isSpiral;
        // 场景状态
        private bool m_isDarkScene;
        // 隐藏怪物状态
        private bool m_isHideMonster;

        //单位被击飞抖动用的
        private float m_delayShake;
        /// <summary>
        /// Only one delayed shake can be pending, and a new DelayShake overwrites this object.
        /// </summary>
        private ShakeParam m_delayShakeParam = new ShakeParam();

        void Awake()
        {
            Instance = this;
        }
        void OnDestroy()
        {
            Instance = null;
        }

        /// <summary>
        /// Stops every Invoke and coroutine, including the DoPush coroutine. DoPush was started
        /// without a name, so it can only be stopped this way. Restores monsters and the HUD if
        /// they are hidden, and writes zero offsets to the camera. It then drops the cached camera
        /// so the next Prepare fetches it again from Camera.main.
        /// </summary>
        public void Reset()
        {
            CancelInvoke();
            StopAllCoroutines();
            if (m_isHideMonster)
            {
                m_isHideMonster = false;
                SetCullingMask("Monster", true);
                Client.Instance.UIHUD.SetActive(true);
            }
            m_distanceOffset = 0.0f;
            m_rotationOffset = Vector2.zero;
            m_positionOffset = Vector3.zero;
            m_isShake = false;
            m_isSpiral = false;
            if (m_camera != null)
            {
                SetCameraTransform(0.0f, Vector2.zero, Vector3.zero);
                m_camera = null;
            }
        }

        #region 公共接口
        //震动参数:持续时间、振幅、频率
        public void Shake(float duration, Vector3 range, Vector3 frequency)
        {
            // A running shake is stopped by name and its offset cleared, so two shakes never write
            // position offsets at the same time.
            if (m_isShake)
            {
                StopCoroutine("DoShake");
                m_positionOffset = Vector3.zero;
                m_isShake = false;
            }

            var param = new ShakeParam();
            param.Duration = duration;
            param.Range = range;
            param.Frequency = frequency;
            // Started by name so that StopCoroutine("DoShake") can find it.
            StartCoroutine("DoShake", param);
        }
        //震动参数:持续时间、振幅、频率 延迟多久 防止以前的效果
        public void DelayShake(float duration, Vector3 range, Vector3 frequency, float delay)
        {
            // A zero or negative delay shakes at once. Otherwise the call replaces any delayed
            // shake still pending.
            if (delay <= 0)
            {
                Shake(duration, range, frequency);
            }
            else
            {
                if (m_delayShake > 0f)
                {
                    CancelInvoke("DoDelayShake");
                }
                m_delayShake = delay;
                m_delayShakeParam.Duration = duration;
                m_delayShakeParam.Range = range;
                m_delayShakeParam.Frequency = frequency;
                Invoke("DoDelayShake", m_delayShake);
            }
        }

        //推拉参数:水平角度、镜头距离、持续时间
        public void Push(float angleX, float distance, float duration)
        {
            // A push cancels a running spiral, because both write the same distance and rotation
            // offsets.
            if (m_isSpiral)
            {
                StopCoroutine("DoSpiral");
                m_distanceOffset = 0.0f;
                m_rotationOffset = Vector2.zero;
                m_isSpiral = false;
            }

            // Started from an IEnumerator, so a second Push does not stop an earlier one. Both
            // then write offsets each frame until they end.
            StartCoroutine(DoPush(angleX, distance, duration));
        }

        //旋转参数:垂直角度、镜头距离、镜头推近持续时间、保持时间、拉远持续时间
        public void Spiral(float angleY, float distance, float nearDuration, float holdDuration, float farDuration)
        {
            // A new spiral restarts from zero offsets instead of blending with the old one.
            if (m_isSpiral)
            {
                StopCoroutine("DoSpiral");
                m_distanceOffset = 0.0f;
                m_rotationOffset = Vector2.zero;
                m_isSpiral = false;
            }

	        var param = new SpiralParam();
	        param.AngleY = angleY;
            param.Distance = distance;
	        param.NearDuration = nearDuration;
	        param.HoldDuration = holdDuration;
	        param.FarDuration = farDuration;
	        StartCoroutine("DoSpiral", param);
        }

        //隐藏怪物:持续时间
        public void HideMonster(float duration)
        {
            // Durations of zero or less are ignored.
            if (duration <= 0.0f)
            {
                return;
            }
            StartCoroutine(DoHideMonster(duration));
        }

        //暗场景:场景、特效、天空盒
        public void DarkScene(bool enable, Color bgColor)
        {
            // Acts only when the state changes. Enabling hides the Scene, Terrain and
            // TransparentFX layers and clears the background to bgColor instead of drawing the
            // skybox.
            if (m_isDarkScene != enable)
            {
                m_isDarkScene = enable;
                if (Prepare())
                {
                    SetCullingMask("Scene", !enable);
                    SetCullingMask("Terrain", !enable);
                    SetCullingMask("TransparentFX", !enable);
                    EnableSkyBox(!enable, bgColor);
                }
            }
        }
        #endregion

        #region 内部接口
        public void SetCullingMask(string layerName, bool enable)
        {
            if (!Prepare())
            {
                return;
            }
            // Turns the layer name into a one-bit mask. For example, layer 9 gives 512, which is
            // then OR-ed in to show the layer or AND-ed out to hide it.
            int bit = 1 << LayerMask.NameToLayer(layerName);
            if (enable)
            {
                Camera.main.cullingMask |= bit;
            }
            else
            {
                Camera.main.cullingMask &= ~bit;
            }
        }

        //单位被击飞抖动
        private void DoDelayShake()
        {
            // Zeroing the pending delay lets the next DelayShake skip CancelInvoke.
            m_delayShake = 0.0f;
            Shake(m_delayShakeParam.Duration, m_delayShakeParam.Range, m_delayShakeParam.Frequency);
        }

        // 设置摄像机参数
        private void SetCameraTransform(float distanceOffset, Vector2 rotationOffset, Vector3 positionOffset)
        {
            // Requires m_camera to be set, so callers run Prepare first or check that the camera
            // is not null.
            m_camera.DistanceOffset = distanceOffset;
            m_camera.RotationOffset = rotationOffset;
            m_camera.PositionOffset = positionOffset;
        }

        // 准备
        private bool Prepare()
        {
            // Caches the GameCamera and returns false while there is no main camera or it has no
            // GameCamera component.
            if (m_camera == null)
            {
                if (Camera.main == null)
                {
                    return false;
                }
                m_camera = Camera.main.GetComponent<GameCamera>();
                if (m_camera == null)
                {
                    return false;
                }
            }
            return true;
        }

        //执行震动
        private IEnumerator DoShake(ShakeParam param)
        {
            if (!Prepare())
            {
                yield break;
            }
            m_isShake = true;

            float duration = param.Duration;
            Vector3 range = param.Range;
            Vector3 frequency = param.Frequency;

            float time = 0.0f;
            // The envelope sin(scale·π) rises from 0 to 1 at mid-duration and falls back to 0. For
            // example, with duration 1, range.x 0.2 and frequency.x 1, at time 0.5 the x offset is
            // sin(0.5π)·0.2 = 0.2.
            while (time < duration)
            {
                time += Time.deltaTime;

                // Clamping to 1 keeps the envelope at sin(π) = 0 on the frame that overshoots the
                // duration.
                float scale = Mathf.Min(1.0f, time / duration);
                Vector3 shakeRange = Mathf.Sin(scale * Mathf.PI) * range;

                m_positionOffset.x = Mathf.Sin(time * frequency.x * Mathf.PI) * shakeRange.x;
                m_positionOffset.y = Mathf.Sin(time * frequency.y * Mathf.PI) * shakeRange.y;
                m_positionOffset.z = Mathf.Sin(time * frequency.z * Mathf.PI) * shakeRange.z;

                SetCameraTransform(m_distanceOffset, m_rotationOffset, m_positionOffset);
                yield return null;
            }

            // The camera is left with no position offset but with the current push or spiral
            // offsets.
            SetCameraTransform(m_distanceOffset, m_rotationOffset, Vector3.zero);
            m_positionOffset = Vector3.zero;
            m_isShake = false;
        }

        //执行推拉
        private IEnumerator DoPush(float angleX, float distance, float duration)
        {
            if (!Prepare())
            {
                yield break;
            }

            // The target is absolute. For example, a base distance of 13 with distance 8 ends at
            // an offset of −5.
            m_cameraDistance = m_camera.Distance;
            m_cameraRotation = m_camera.OriginRotation;

	        float time = duration;
	        float distanceOffset = 0.0f;
	        Vector2 rotateOffset = Vector2.zero;

	        // Time counts down, and scale = 1 − time/duration grows from 0 to 1. The last pass,
	        // with time below zero, clamps to exactly 1, so the camera lands on angleX and a
	        // vertical angle of 0.
	        while (time >= 0.0f) 
	        {
		        time -= Time.deltaTime;
		        float scale = Mathf.Max(0.0f, time / duration);
		        scale = 1.0f - scale;
		        // The push offset is stored in m_distanceOffset and m_rotationOffset, so a later
		        // shake keeps it.
		        distanceOffset = (distance - m_cameraDistance) * scale;
		        // The vertical offset cancels the base rotation, so the push ends with a vertical
		        // angle of 0.
		        rotateOffset.x = (angleX - m_cameraRotation.x) * scale;
		        rotateOffset.y = (0.0f - m_cameraRotation.y) * scale;
		        m_distanceOffset = distanceOffset;
		        m_rotationOffset = rotateOffset;
		        SetCameraTransform(distanceOffset, rotateOffset, m_positionOffset);
		        yield return null;
	        }
        }

        //执行旋转
        private IEnumerator DoSpiral(SpiralParam param)
        {
            if (!Prepare())
            {
                yield break;
            }
            // m_isSpiral is set only after Prepare succeeds, so a failed start leaves nothing for
            // Push or Spiral to cancel.
            m_isSpiral = true;

            m_cameraDistance = m_camera.Distance;
            m_cameraRotation = m_camera.OriginRotation;

            float angleY = param.AngleY;
            float distance = param.Distance;
	        float nearDuration = param.NearDuration;
	        float holdDuration = param.HoldDuration;
	        float farDuration = param.FarDuration;

	        // During the approach, s = time/nearDuration falls from 1 to 0 and scale = 1 − s²
	        // eases in. For example, at half time s = 0.5 gives scale 0.75. The camera ends at the
	        // target distance, a horizontal angle of 0 and angleY.
	        float time = nearDuration;
	        while (time >= 0.0f) 
	        {
		        time -= Time.deltaTime;
		        float scale = Mathf.Max(0.0f, time / nearDuration);
		        scale = 1.0f - scale * scale;
                m_distanceOffset = (distance - m_cameraDistance) * scale;
		        m_rotationOffset.x = (0.0f - m_cameraRotation.x) * scale;
		        m_rotationOffset.y = (angleY - m_cameraRotation.y) * scale;
                SetCameraTransform(m_distanceOffset, m_rotationOffset, m_positionOffset);
		        yield return null;
	        }
	
	        // The camera holds the full spiral offset during the wait, and only shakes write to
	        // it.
	        if (holdDuration > 0.0f) 
	        {
		        yield return new WaitForSeconds(holdDuration);
	        }
	
	        // During the return, scale = 1 − s² with s rising from 0 to 1, so the offset falls
	        // slowly at first. For example, at half time the scale is 0.75.
	        time = 0.0f;
	        while (time < farDuration) 
	        {
		        time += Time.deltaTime;
		        float scale = Mathf.Min(1.0f, time / farDuration);
		        scale = 1.0f - scale * scale;
                m_distanceOffset = (distance - m_cameraDistance) * scale;
		        m_rotationOffset.x = (0.0f - m_cameraRotation.x) * scale;
		        m_rotationOffset.y = (angleY - m_cameraRotation.y) * scale;
                SetCameraTransform(m_distanceOffset, m_rotationOffset, m_positionOffset);
		        yield return null;
	        }

	        // The offsets are zeroed but not written to the camera. The next SetCameraTransform
	        // call applies them.
	        m_distanceOffset = 0.0f;
	        m_rotationOffset = Vector2.zero;
            m_isSpiral = false;
        }

        //执行隐藏怪物
        private IEnumerator DoHideMonster(float duration)
        {
            if (!Prepare())
            {
                yield break;
            }
            // Hides monsters and the HUD together; if this coroutine is stopped midway, Reset
            // restores both.
            SetCullingMask("Monster", false);
            Client.Instance.UIHUD.SetActive(false);
            // Marking the state lets Reset bring monsters and the HUD back if the wait is cut
            // short.
            m_isHideMonster = true;
            yield return new WaitForSeconds(duration);
            m_isHideMonster = false;
            SetCullingMask("Monster", true);
            Client.Instance.UIHUD.SetActive(true);
        }

        // 切换天空盒或纯色背景
        private void EnableSkyBox(bool enable, Color bgColor)
        {
            // Always assigns the background color, even when the skybox is used.
            Camera.main.clearFlags = enable ? CameraClearFlags.Skybox : CameraClearFlags.SolidColor;
            Camera.main.backgroundColor = bgColor;
        }
        #endregion
    }
}

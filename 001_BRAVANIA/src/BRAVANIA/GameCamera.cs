using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// The battle camera: looks at its target from OriginRotation (pitch, yaw) at Distance. The
    /// offsets are set by CameraManager for shakes, pushes and spirals. Unless FixedCamera is set
    /// the target follows the current hero; a camera left by a cutscene keeps its pose until a
    /// target is set.
    /// </summary>
    public class GameCamera : MonoBehaviour
    {
        public float Distance = 13.0f;
        public float MinDistance = 10.0f;
        public float MaxDistance = 13.0f;
        public Vector2 OriginRotation = new Vector2(40.0f, 0.0f);
        public bool FixedCamera = false;
        public bool IsFromCutscene = false;

        public float DistanceOffset;
        public Vector2 RotationOffset = Vector2.zero;
        public Vector3 PositionOffset = Vector3.zero;

        private Vector3 m_targetPosition;
        private bool m_hasTarget;

        public void SetTargetPosition(Vector3 position)
        {
            m_targetPosition = position;
            m_hasTarget = true;
        }

        void Update()
        {
            if (!FixedCamera && UserControl.Instance.CurrentHero != null)
            {
                SetTargetPosition(UserControl.Instance.CurrentHero.transform.position);
            }
            if (!m_hasTarget)
            {
                return;
            }

            Quaternion rotation = Quaternion.Euler(OriginRotation.x + RotationOffset.x, OriginRotation.y + RotationOffset.y, 0.0f);
            transform.rotation = rotation;
            transform.position = m_targetPosition - rotation * Vector3.forward * (Distance + DistanceOffset) + PositionOffset;
        }
    }
}

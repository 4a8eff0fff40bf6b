/*
 * Stretches the first LineRenderer found on this object or its children between Source and Target
 * every frame as a two-point line; RoleSkill adds it to chained buff effects, and it removes
 * itself when no renderer exists.
 */
using UnityEngine;

namespace BRAVANIA
{
    public class FxChain : MonoBehaviour
    {
        public Transform Source;
        public Transform Target;

        private LineRenderer m_lineRenderer;

        private void Awake()
        {
            m_lineRenderer = GetComponentInChildren<LineRenderer>();
            if (m_lineRenderer == null)
            {
                Destroy(this);
                return;
            }
            m_lineRenderer.SetVertexCount(2);
        }

        private void Update()
        {
            if (Source != null && Target != null)
            {
                m_lineRenderer.SetPosition(0, Source.position);
                m_lineRenderer.SetPosition(1, Target.position);
            }
        }
    }
}

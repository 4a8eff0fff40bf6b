/*
 * Fades an assigned object out while the player is inside this trigger and fades it back in when
 * the player leaves. On entry the materials switch to a transparent shader and m_sign becomes -1,
 * and on exit m_sign becomes 1. Update then moves m_curTime between FadeOutTime and 0, writes an
 * alpha of m_curTime / FadeOutTime into each material's _Color, and restores the original shader
 * once the fade-in completes.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class CustomTrigger : MonoBehaviour
{
    public GameObject hideObject = null;
    public float FadeOutTime = 1.0f;
    private float m_curTime;
    /// <summary>
    /// -1 means fading out, 1 means fading in, and 0 means idle.
    /// </summary>
    private float m_sign;
    /// <summary>
    /// Read from the first material only, but later applied to every material.
    /// </summary>
    private Shader m_originalShader;
    private Shader m_transparentShader;
    private Material[] m_materials;

    void Start()
    {
        if (hideObject != null)
        {
            m_transparentShader = Shader.Find("Transparent/Diffuse");
            // renderer.materials returns per-object material instances, so these changes do not
            // affect other objects that share the material.
            m_materials = hideObject.renderer != null ? hideObject.renderer.materials : null;
            if (m_materials != null && m_materials.Length > 0)
            {
                m_originalShader = m_materials[0].shader;
            }
        }
    }

    void Update()
    {
        if (FadeOutTime <= 0 || m_materials == null || m_materials.Length == 0)
        {
            return;
        }

        if (m_sign < 0)
        {
            m_curTime -= Time.deltaTime;
            // For example, FadeOutTime 1 and m_curTime 0.25 give alpha 0.25; Max holds it at 0
            // once the time passes zero, and the RGB part is always reset to white.
            Vector4 Color = new Vector4(1.0f, 1.0f, 1.0f, Mathf.Max(0, m_curTime / FadeOutTime));
            for (int i = 0; i < m_materials.Length; ++i)
            {
                if (m_materials[i].HasProperty("_Color"))
                {
                    m_materials[i].SetVector("_Color", Color);
                }
            }
            if (m_curTime <= 0)
            {
                // The transparent shader stays on while faded out; only a completed fade-in swaps
                // the original back.
                m_sign = 0.0f;
            }
        }
        else if (m_sign > 0)
        {
            m_curTime += Time.deltaTime;
            Vector4 Color = new Vector4(1.0f, 1.0f, 1.0f, Mathf.Min(1.0f, m_curTime / FadeOutTime));
            for (int i = 0; i < m_materials.Length; ++i)
            {
                if (m_materials[i].HasProperty("_Color"))
                {
                    m_materials[i].SetVector("_Color", Color);
                }
            }
            if (m_curTime >= FadeOutTime)
            {
                m_sign = 0.0f;
                for (int i = 0; i < m_materials.Length; ++i)
                {
                    m_materials[i].shader = m_originalShader;
                }
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (hideObject != null)
        {
            if (collider.CompareTag("Player"))
            {
                m_sign = -1;
                // The fade-out always restarts from full opacity, even if a fade-in was only half
                // done.
                m_curTime = FadeOutTime;
                for (int i = 0; i < m_materials.Length; ++i)
                {
                    m_materials[i].shader = m_transparentShader;
                }
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (hideObject != null)
        {
            if (collider.CompareTag("Player"))
            {
                m_sign = 1;
                // The fade-in likewise restarts from 0, so leaving during a fade-out drops the
                // alpha to near 0 first.
                m_curTime = 0;
            }
        }
    }
}

// Stand-in for Unity's built-in components: Camera (projection between world, viewport and screen), renderers,
// colliders (Physics casts rays against them), Animation with its AnimationStates (play times follow game time;
// on blank art every clip is an empty one), ParticleSystem and AudioSource (silent).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = Color.black;
        public RenderTexture targetTexture;
        private float m_aspect = -1f;

        // The enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.s_objects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy)
                        continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                        return cam;
                }
                return null;
            }
        }

        public float aspect
        {
            get { return m_aspect > 0 ? m_aspect : Size.x / Math.Max(1f, Size.y); }
            set { m_aspect = value; }
        }

        // What the camera renders to: its target texture, else the screen.
        private Vector2 Size
        {
            get { return targetTexture != null ? new Vector2(targetTexture.width, targetTexture.height) : new Vector2(Screen.width, Screen.height); }
        }

        /// <summary>
        /// Unity draws the camera's view when Render is called; this stub draws nothing.
        /// </summary>
        public void Render()
        {
        }

        private Vector2 HalfExtent(float z)
        {
            float h = z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtent(local.z);
            if (half.y == 0f)
                return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(0.5f + local.x / half.x * 0.5f, 0.5f + local.y / half.y * 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtent(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Size.x, v.y * Size.y, v.z);
        }

        // The ray from the camera through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 through = ViewportToWorldPoint(new Vector3(position.x / Size.x, position.y / Size.y, 1f));
            // The ray starts at the camera's own position, whereas Unity's ScreenPointToRay starts
            // the ray on the camera's near clip plane.
            return new Ray(transform.position, through - transform.position);
        }
    }

    public class Renderer : Component
    {
        private Material m_material;
        private Material[] m_materials;
        public bool enabled = true;
        public int sortingOrder;
        public bool useLightProbes;

        public Material material
        {
            get
            {
                // When no material is set, this getter makes a new Diffuse material. Unity's
                // getter instead copies the renderer's shared material.
                if (m_material == null)
                {
                    m_material = new Material(Shader.Find("Diffuse"));
                    m_material.name = name + " (Instance)";
                }
                return m_material;
            }
            set { m_material = value; }
        }

        public Material[] materials
        {
            get
            {
                if (m_materials == null)
                    m_materials = new Material[] { material };
                return m_materials;
            }
            set { m_materials = value; }
        }

        public bool isVisible
        {
            // This is true whenever the renderer is enabled and its object is active. In Unity,
            // isVisible is true only while some camera sees the renderer.
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_positions = new Vector3[2];

        public void SetVertexCount(int count)
        {
            Array.Resize(ref m_positions, Math.Max(0, count));
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= 0 && index < m_positions.Length)
                m_positions[index] = position;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        // The ray's hit distance against this collider's box in its own space, or -1.
        internal virtual float Intersect(Ray ray)
        {
            // A collider type that doesn't override this is never hit by Physics casts here,
            // whereas Unity's casts hit every enabled collider.
            return -1f;
        }

        internal float IntersectBox(Ray ray, Vector3 center, Vector3 size)
        {
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin) - center;
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            Vector3 half = size * 0.5f;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < -half[i] || o[i] > half[i])
                        return -1f;
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i];
                float t2 = (half[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            if (tMax < Math.Max(tMin, 0f))
                return -1f;
            Vector3 local = o + d * Math.Max(tMin, 0f) + center;
            return Vector3.Distance(ray.origin, t.TransformPoint(local));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override float Intersect(Ray ray)
        {
            return IntersectBox(ray, center, size);
        }
    }

    // Its capsule is taken as its bounding box.
    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 center = Vector3.zero;

        internal override float Intersect(Ray ray)
        {
            return IntersectBox(ray, center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f));
        }
    }

    public struct RaycastHit
    {
        internal Collider m_collider;
        internal Vector3 m_point;
        internal float m_distance;

        public Collider collider { get { return m_collider; } }
        public Vector3 point { get { return m_point; } }
        public float distance { get { return m_distance; } }
    }

    // Rays are cast against the enabled colliders of active objects on the layers of the mask.
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                float d = c.Intersect(ray);
                if (d < 0 || d > distance)
                    continue;
                RaycastHit hit = new RaycastHit();
                hit.m_collider = c;
                hit.m_distance = d;
                hit.m_point = ray.GetPoint(d);
                hits.Add(hit);
            }
            return hits.ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            return RaycastAll(new Ray(origin, direction), distance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in RaycastAll(ray, distance, layerMask))
            {
                if (!found || hit.distance < hitInfo.distance)
                    hitInfo = hit;
                found = true;
            }
            return found;
        }
    }

    // Built-in layer names have their engine numbers; a project layer name gets the next free user layer (8 on).
    public struct LayerMask
    {
        private static readonly List<string> s_names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
        };

        /// <summary>
        /// An unknown name is given the next free user layer here, whereas Unity's NameToLayer
        /// returns -1 for a name it doesn't know.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int index = s_names.IndexOf(layerName);
            if (index >= 0 && layerName.Length > 0)
                return index;
            if (s_names.Count >= 32)
                return -1;
            s_names.Add(layerName);
            return s_names.Count - 1;
        }
    }

    public class AnimationState
    {
        internal readonly Animation m_owner;
        internal bool m_playing;
        internal float m_startTime;
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float weight = 1f;
        public int layer;
        public bool enabled = true;
        public AnimationBlendMode blendMode;
        public WrapMode wrapMode;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            m_owner = owner;
            this.clip = clip;
            this.name = name;
        }

        public float length
        {
            get { return clip.length; }
        }

        public float time
        {
            get { return m_playing ? (Time.time - m_startTime) * speed : 0f; }
            set { m_startTime = Time.time - (speed != 0f ? value / speed : 0f); }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal bool IsPlaying
        {
            get
            {
                if (!m_playing)
                    return false;
                WrapMode mode = wrapMode == WrapMode.Default ? m_owner.wrapMode : wrapMode;
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever)
                    return true;
                return time < length;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> m_states = new List<AnimationState>();
        private AnimationClip m_clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        public AnimationClip clip
        {
            get { return m_clip; }
            set { m_clip = value; }
        }

        public AnimationState this[string name]
        {
            get { return GetState(name); }
        }

        private AnimationState GetState(string name)
        {
            foreach (AnimationState state in m_states)
            {
                if (state.name == name)
                    return state;
            }
            if (gameObject != null && gameObject.m_isPlaceholder && !string.IsNullOrEmpty(name))
            {
                AnimationClip blank = new AnimationClip();
                blank.name = name;
                AddClip(blank, name);
                return m_states[m_states.Count - 1];
            }
            return null;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_states.RemoveAll(s => s.name == newName);
            m_states.Add(new AnimationState(this, clip, newName));
            if (m_clip == null)
                m_clip = clip;
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in m_states)
                {
                    if (state.IsPlaying)
                        return true;
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = GetState(name);
            return state != null && state.IsPlaying;
        }

        public bool Play()
        {
            return m_clip != null && Play(m_clip.name, PlayMode.StopSameLayer);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = GetState(animation);
            if (state == null || !enabled)
                return false;
            foreach (AnimationState other in m_states)
            {
                if (mode == PlayMode.StopAll || other.layer == state.layer)
                    other.m_playing = false;
            }
            state.m_playing = true;
            state.m_startTime = Time.time;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        /// <summary>
        /// The fade length is ignored and the clip starts at once, whereas Unity blends the clip in
        /// over fadeLength.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        /// <summary>
        /// The fade length is ignored here too; the clip simply plays with the given mode.
        /// </summary>
        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            Play(animation, mode);
        }

        public AnimationState CrossFadeQueued(string animation)
        {
            return PlayQueued(animation);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength)
        {
            return PlayQueued(animation);
        }

        // A queued clip starts when the playing ones end.
        public AnimationState PlayQueued(string animation)
        {
            AnimationState state = GetState(animation);
            if (state == null)
                return null;
            float start = Time.time;
            foreach (AnimationState other in m_states)
            {
                if (other != state && other.IsPlaying && other.length > 0f)
                    start = Math.Max(start, other.m_startTime + other.length / Math.Max(other.speed, 1e-5f));
            }
            // This plays the state itself and at once stops the others on its layer, so their
            // IsPlaying turns false. Unity queues a copy of the state and leaves the playing clips
            // running until they end.
            Play(animation, PlayMode.StopSameLayer);
            state.m_startTime = start;
            return state;
        }

        public void Stop()
        {
            foreach (AnimationState state in m_states)
                state.m_playing = false;
        }

        public void Stop(string name)
        {
            AnimationState state = GetState(name);
            if (state != null)
                state.m_playing = false;
        }

        public IEnumerator GetEnumerator()
        {
            return m_states.ToArray().GetEnumerator();
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        private bool m_playing;

        // Clips are silent and of no length, so only a looping one goes on playing.
        public bool isPlaying
        {
            get { return m_playing && loop; }
        }

        public void Play()
        {
            m_playing = clip != null;
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void Pause()
        {
            m_playing = false;
        }

        /// <summary>
        /// Unity plays the clip once, scaled by volumeScale; this stub plays nothing and leaves
        /// isPlaying as it was.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): the engine's own components and assets with plain state
// (audio, camera, light, projector, renderer, material, textures, GUITexture, render settings), animation
// states, and the rigidbody and trigger physics.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int texWidth = 256, texHeight = 256;
        public virtual int width { get { return texWidth; } set { texWidth = value; } }
        public virtual int height { get { return texHeight; } set { texHeight = value; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { texWidth = width; texHeight = height; name = ""; }
        /// <summary>
        /// This named constructor exists only in this stub; Unity's Texture2D has no constructor
        /// taking a name.
        /// </summary>
        public Texture2D(string name, int width, int height) { this.name = name; texWidth = width; texHeight = height; }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
        /// <summary>
        /// Unity's AudioClip has no public constructor, since clips come from assets or
        /// AudioClip.Create. This stub builds one from a name with a fixed length of 1 second.
        /// </summary>
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float dopplerLevel = 1f;
        public bool isPlaying;
        public AudioClip lastOneShot;
        /// <summary>
        /// Playing here only records state and nothing is heard. The volumeScale overload ignores
        /// its argument, whereas Unity scales the one-shot's volume.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
        public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material(string name) { this.name = name; }
        public void SetColor(string property, Color c) { colors[property] = c; if (property == "_Color") color = c; }
        public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : (property == "_Color" ? color : Color.white); }
        public void SetFloat(string property, float f) { floats[property] = f; }
        public void SetTexture(string property, Texture t) { textures[property] = t; if (property == "_MainTex") mainTexture = t; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }
        /// <summary>
        /// Reading material returns the shared material itself here, so a change reaches every
        /// renderer sharing it. Unity instead gives the renderer its own copy on first access.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
    }
    public class Camera : Behaviour
    {
        public float depth, orthographicSize = 5f;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
        public LightShadows shadows;
    }

    public class Projector : Behaviour
    {
        public Material material;
        public float orthographicSize = 10f;
    }

    public class GUIElement : Behaviour { }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = Color.gray;
        public Rect pixelInset;
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor, ambientLight;
        internal static void Reset() { fog = false; fogColor = Color.gray; ambientLight = Color.gray; }
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public bool enabled;
        public float time, speed = 1f;
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0 ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    /// <summary>Named states with a length; Blend and Play enable one, Stop disables and rewinds.</summary>
    public class Animation : Behaviour
    {
        public List<AnimationState> states = new List<AnimationState>();

        /// <summary>Host side: gives the animation a named state.</summary>
        public void AddClip(AnimationClip c, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = c });
        }
        public AnimationState this[string stateName] { get { return states.Find(s => s.name == stateName); } }

        /// <summary>
        /// Blend only enables the state at once, with no weight or fade; Unity's Blend fades the
        /// state's weight toward its target.
        /// </summary>
        public void Blend(string stateName)
        {
            AnimationState st = this[stateName];
            if (st != null) st.enabled = true;
        }
        public void Stop(string stateName)
        {
            AnimationState st = this[stateName];
            if (st != null) { st.enabled = false; st.time = 0; }
        }

        internal static void StepAll()
        {
            foreach (Object o in FindObjectsOfType(typeof(Animation)))
            {
                var a = (Animation)o;
                if (!a.enabled) continue;
                foreach (AnimationState s in a.states) if (s.enabled) s.time += s.speed * Time.deltaTime;
            }
        }
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true, isKinematic;
        public Vector3 velocity, angularVelocity;
        internal Vector3 lastPosition;
        internal bool stepped;

        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode) { if (!isKinematic) velocity += Change(f, mode); }
        public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
        public void AddTorque(Vector3 t, ForceMode mode) { if (!isKinematic) angularVelocity += Change(t, mode); }

        Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return v * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / mass;
                default: return v;
            }
        }

        internal void Step()
        {
            float dt = Time.fixedDeltaTime;
            if (isKinematic)
            {
                velocity = stepped ? (transform.position - lastPosition) / dt : Vector3.zero;
            }
            else
            {
                // Gravity is fixed at 9.81 downward here rather than read from a settable
                // Physics.gravity, and there is no drag.
                if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
                transform.position = transform.position + velocity * dt;
                float w = angularVelocity.magnitude;
                if (w > 1e-6f)
                    transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
            }
            lastPosition = transform.position;
            stepped = true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }
        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        /// <summary>The point of the box nearest to p, in world space.</summary>
        internal Vector3 Closest(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p) - center, h = size * 0.5f;
            l = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
            return transform.TransformPoint(l + center);
        }
        internal bool Inside(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p) - center, h = size * 0.5f;
            return Mathf.Abs(l.x) <= h.x && Mathf.Abs(l.y) <= h.y && Mathf.Abs(l.z) <= h.z;
        }
    }


    /// <summary>The physics step: rigidbodies move, then trigger pairs are found and told.</summary>
    internal static class Physics
    {
        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void Step()
        {
            foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody))) ((Rigidbody)o).Step();
            var colliders = new List<Collider>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
                if (((Collider)o).enabled && (o is SphereCollider || o is BoxCollider)) colliders.Add((Collider)o);
            var bodies = new Dictionary<Collider, Rigidbody>();
            foreach (Collider c in colliders) bodies[c] = c.attachedRigidbody;
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Pairs where neither collider is a trigger are skipped, so solid colliders
                    // never collide or push apart here, unlike in Unity. No OnTriggerStay is sent
                    // either.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (bodies[a] == null && bodies[b] == null) continue;
                    if (bodies[a] != null && bodies[a] == bodies[b]) continue;
                    if (Overlap(a, b)) now.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            // pairs that part are told before pairs that meet, so a body that jumps from one trigger to another ends inside
            foreach (var p in touching)
                if (!now.Contains(p) && p.Key && p.Value) { Tell(p.Key.gameObject, "OnTriggerExit", p.Value); Tell(p.Value.gameObject, "OnTriggerExit", p.Key); }
            foreach (var p in now)
                if (!touching.Contains(p)) { Tell(p.Key.gameObject, "OnTriggerEnter", p.Value); Tell(p.Value.gameObject, "OnTriggerEnter", p.Key); }
            touching.Clear();
            foreach (var p in now) touching.Add(p);
        }

        static void Tell(GameObject go, string message, Collider other)
        {
            if (go) go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }

        static bool Overlap(Collider a, Collider b)
        {
            var sa = a as SphereCollider; var sb = b as SphereCollider;
            if (sa != null && sb != null) return Vector3.Distance(sa.WorldCenter, sb.WorldCenter) <= sa.WorldRadius + sb.WorldRadius;
            if (sa != null) return SphereBox(sa, (BoxCollider)b);
            if (sb != null) return SphereBox(sb, (BoxCollider)a);
            // Two boxes that cross without a corner or centre of either lying inside the other
            // count as apart here, though Unity reports them as overlapping.
            var ba = (BoxCollider)a; var bb = (BoxCollider)b;
            // boxes: a corner or the centre of one inside the other
            return Corners(ba).Exists(bb.Inside) || Corners(bb).Exists(ba.Inside);
        }

        static bool SphereBox(SphereCollider s, BoxCollider b)
        {
            Vector3 c = s.WorldCenter;
            return Vector3.Distance(b.Closest(c), c) <= s.WorldRadius;
        }

        static List<Vector3> Corners(BoxCollider b)
        {
            var list = new List<Vector3> { b.WorldCenter };
            Vector3 h = b.size * 0.5f;
            for (int i = 0; i < 8; i++)
                list.Add(b.transform.TransformPoint(b.center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
            return list;
        }
    }
}

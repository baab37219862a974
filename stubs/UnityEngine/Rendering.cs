// Stand-in for UnityEngine's rendering types: Renderer family, Material, Shader, Mesh, Camera, GL (no-ops), quality settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material _material;
        public bool enabled { get; set; } = true;
        /// <summary>Never null: a renderer without one gets a blank material named after its object; on a placeholder
        /// (missing art) the material also holds a blank texture named after the object, as the art's would.</summary>
        public Material material
        {
            get
            {
                if (_material == null)
                {
                    _material = new Material { name = owner?.name ?? "" };
                    if (owner != null && owner.placeholder) _material.mainTexture = new Texture2D(2, 2) { name = owner.name };
                }
                return _material;
            }
            set => _material = value;
        }
        /// <summary>
        /// Gives the same object as material, unlike Unity, where reading material makes a
        /// per-renderer copy and leaves sharedMaterial untouched.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
        /// <summary>
        /// Holds one material: setting an array keeps only its first entry, and getting always
        /// yields one element, unlike Unity's multi-material renderers.
        /// </summary>
        public Material[] materials { get => new[] { material }; set => _material = value != null && value.Length > 0 ? value[0] : null; }
        internal override void ResetForCopy(GameObject go) { base.ResetForCopy(go); if (_material != null) _material = (Material)_material.ShallowCopy(); }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public bool updateWhenOffscreen { get; set; }
    }

    public class ParticleRenderer : Renderer { }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        internal Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; foreach (var kv in source.props) props[kv.Key] = kv.Value; name = source.name; }

        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void SetColor(string name, Color value) => props[name] = value;
        internal Color GetColor(string name) => props.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => props.TryGetValue(name, out var v) ? v as Texture : null;
        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => props.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetTextureOffset(string name, Vector2 offset) => props[name + "_Offset"] = offset;
        public Vector2 GetTextureOffset(string name) => props.TryGetValue(name + "_Offset", out var v) && v is Vector2 o ? o : Vector2.zero;
        public void SetTextureScale(string name, Vector2 scale) => props[name + "_Scale"] = scale;
        /// <summary>
        /// Returns true and draws nothing, unlike Unity, which activates the pass for rendering.
        /// </summary>
        public bool SetPass(int pass) => true;

        internal override Object ShallowCopy() => new Material(this);
    }

    public class Shader : Object
    {
        internal Shader() { }
        public bool isSupported => true;
    }

    public class Mesh : Object { }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        /// <summary>The first enabled camera tagged MainCamera. Every scene had one: when the scene built by the
        /// host has none, a placeholder "Main Camera" is put in it.</summary>
        public static Camera mainCamera
        {
            // Makes a placeholder camera when none is found, unlike Unity, which returns null.
            get
            {
                foreach (var go in EngineHost.SceneObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (var c in go.GetComponents<Camera>()) if (c.enabled) return c;
                var cam = new GameObject("Main Camera") { tag = "MainCamera", placeholder = true };
                return cam.AddComponent<Camera>();
            }
        }
    }

    /// <summary>Immediate-mode drawing: nothing is drawn or recorded.</summary>
    public static class GL
    {
        public const int QUADS = 7;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public enum QualityLevel { Simple = 2, Good, Fantastic = 5 }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel { get; set; } = QualityLevel.Good;
        public static int antiAliasing { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed true, unlike Unity, where it depends on the graphics hardware.
        /// </summary>
        public static bool supportsImageEffects => true;
    }

    public enum HideFlags { HideAndDontSave = 13 }
}

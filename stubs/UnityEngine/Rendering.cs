// Stand-in for the Unity engine, which is not here: rendering without drawing. Materials keep their
// properties by name; the camera has one plain projection.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Shader : Object
    {
        internal static readonly Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();
        static readonly List<string> ids = new List<string>();

        // Only shaders that the host loaded are found.
        public static Shader Find(string name) => loaded.TryGetValue(name, out var shader) ? shader : null;

        public static int PropertyToID(string name)
        {
            if (!ids.Contains(name))
                ids.Add(name);
            return ids.IndexOf(name);
        }

        internal static string Name(int id) => ids[id];
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties;

        public Material(Shader shader) { properties = new Dictionary<string, object>(); }
        public Material(Material source) { name = source.name; properties = new Dictionary<string, object>(source.properties); }

        public Color color { get => properties.TryGetValue("_Color", out var c) ? (Color)c : Color.white; set => properties["_Color"] = value; }
        public Texture mainTexture { get => properties.GetValueOrDefault("_MainTex") as Texture; set => properties["_MainTex"] = value; }

        public void SetColor(string name, Color value) => properties[name] = value;
        public void SetFloat(int nameID, float value) => properties[Shader.Name(nameID)] = value;
        public float GetFloat(string name) => properties.TryGetValue(name, out var f) ? (float)f : 0;

        public override string ToString() => name + string.Concat(properties.Select(p => $", {p.Key} {p.Value}"));
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;
        bool own;

        // The renderer's own copy, made on first use, takes the shared material's place.
        public Material material
        {
            get
            {
                if (!own)
                    sharedMaterial = new Material(sharedMaterial);
                own = true;
                return sharedMaterial;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public Color color = Color.white;
    }

    // The camera looks along +z from its position, and its view is as wide and high as it is deep.
    public class Camera : Behaviour
    {
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var d = position - transform.position;
            return new Vector3(0.5f + d.x / d.z, 0.5f + d.y / d.z, d.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) =>
            transform.position + new Vector3((position.x - 0.5f) * position.z, (position.y - 0.5f) * position.z, position.z);
    }
}

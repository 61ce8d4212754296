// Stand-in for the Unity engine: rendering (shaders, materials, textures, meshes, renderers, camera, particles).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box.
    /// </summary>
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    /// <summary>
    /// Shader property ids; global shader properties are taken and left to the renderer, which no stand-in draws.
    /// </summary>
    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id))
                ids[name] = id = ids.Count + 1;
            return id;
        }

        public static void SetGlobalFloat(int nameID, float value) { }
    }

    /// <summary>
    /// Shader properties by id; color is "_Color" and mainTexture "_MainTex".
    /// </summary>
    public class Material : Object
    {
        private static readonly int colorId = Shader.PropertyToID("_Color");
        private static readonly int mainTexId = Shader.PropertyToID("_MainTex");
        private Dictionary<int, float> floats = new Dictionary<int, float>();
        private Dictionary<int, Color> colors = new Dictionary<int, Color>();
        private Dictionary<int, Texture> textures = new Dictionary<int, Texture>();

        internal Material()
        {
            colors[colorId] = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<int, float>(source.floats);
            colors = new Dictionary<int, Color>(source.colors);
            textures = new Dictionary<int, Texture>(source.textures);
        }

        public Color color { get => GetColor(colorId); set => SetColor(colorId, value); }
        public Texture mainTexture { get => GetTexture(mainTexId); set => SetTexture(mainTexId, value); }

        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var v) ? v : 0f;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public void SetColor(int nameID, Color value) => colors[nameID] = value;
        public Color GetColor(int nameID) => colors.TryGetValue(nameID, out var v) ? v : default(Color);
        public void SetTexture(int nameID, Texture value) => textures[nameID] = value;
        public Texture GetTexture(int nameID) => textures.TryGetValue(nameID, out var v) ? v : null;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
    }

    public class Sprite : Object
    {
        internal Sprite() { }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    /// <summary>
    /// Vertices and triangles.
    /// </summary>
    public class Mesh : Object
    {
        private Vector3[] verts = new Vector3[0];
        private int[] tris = new int[0];

        public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
        public int[] triangles { get => (int[])tris.Clone(); set => tris = (int[])value.Clone(); }

        /// <summary>
        /// Nothing reads normals, so none are kept.
        /// </summary>
        public void RecalculateNormals()
        {
        }

        internal Mesh Copy()
        {
            return new Mesh { name = name, verts = verts, tris = tris };
        }
    }

    /// <summary>
    /// mesh gives this filter its own copy of the shared mesh on first use, as the engine does.
    /// </summary>
    public class MeshFilter : Component
    {
        private bool ownsMesh;

        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get
            {
                if (!ownsMesh && sharedMesh != null)
                {
                    sharedMesh = sharedMesh.Copy();
                    ownsMesh = true;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                ownsMesh = true;
            }
        }
    }

    /// <summary>
    /// material gives this renderer its own copy of the shared material on first read, as the engine does.
    /// </summary>
    public class Renderer : Component
    {
        private bool ownsMaterial;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }

        public Material material
        {
            get
            {
                if (!ownsMaterial && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    ownsMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownsMaterial = true;
            }
        }

        /// <summary>
        /// True when enabled on an active object whose z is 0..farClipPlane ahead of the main camera.
        /// </summary>
        public bool isVisible
        {
            get
            {
                var cam = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || cam == null)
                    return false;
                float ahead = transform.position.z - cam.transform.position.z;
                return ahead >= 0 && ahead <= cam.farClipPlane;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float farClipPlane { get; set; } = 1000f;

        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var cam in FindObjectsOfType<Camera>())
                {
                    if (cam.enabled && cam.gameObject.activeInHierarchy && cam.CompareTag("MainCamera"))
                        return cam;
                }
                return null;
            }
        }

        /// <summary>
        /// A ray from the camera's position through a pixel (origin bottom left), by the vertical field of view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float x = (2f * position.x / Screen.width - 1f) * tan * Screen.width / Screen.height;
            float y = (2f * position.y / Screen.height - 1f) * tan;
            var t = transform;
            return new Ray(t.position, t.forward + t.right * x + t.up * y);
        }
    }

    /// <summary>
    /// Nothing is drawn; only main.duration is kept.
    /// </summary>
    public class ParticleSystem : Component
    {
        private float duration = 5f;

        public MainModule main => new MainModule(this);

        public void Play() { }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration { get => system.duration; set => system.duration = value; }
        }
    }
}

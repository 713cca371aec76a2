// Stand-in for the Unity engine's assets and rendering (Resources, ScriptableObject, Sprite, Texture2D
// with PNG out and in, Material, Renderer, SpriteRenderer, SortingGroup, particle systems). Nothing is
// drawn: art is blank, and missing art is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Assets by path: prefabs the host registers, ScriptableObjects read from "Root/path.json",
    /// and blank art for any art path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, List<Object>> loaded = new Dictionary<string, List<Object>>();

        /// <summary>Folder of the data files.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void Register(string path, Object asset) { registered[Norm(path)] = asset; }

        public static Object Load(string path)
        {
            return registered.TryGetValue(Norm(path), out var asset) ? asset : null;
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>Loaded assets are shared: the same path gives the same object again.</summary>
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = Norm(path);
            if (registered.TryGetValue(path, out var asset) && As(asset, type) is Object found) return found;
            if (!loaded.TryGetValue(path, out var list)) loaded[path] = list = new List<Object>();
            var made = list.FirstOrDefault(type.IsInstanceOfType);
            if (made != null) return made;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                string file = Path.Combine(Root, path + ".json");
                if (!File.Exists(file)) return null;
                made = (Object)Activator.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), made);
            }
            else if (type == typeof(Sprite)) made = new Sprite(name);
            else if (type == typeof(Texture) || type == typeof(Texture2D)) made = new Texture2D(1, 1);
            else if (type == typeof(Material)) made = new Material();
            else return null;
            made.name = name;
            list.Add(made);
            return made;
        }

        /// <summary>Registered assets under the folder (subfolders too) that are, or whose root object has, a T.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = Norm(path);
            return registered.Where(p => path.Length == 0 || p.Key == path || p.Key.StartsWith(path + "/"))
                .OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => As(p.Value, typeof(T))).OfType<T>().ToArray();
        }

        static Object As(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        static string Norm(string path) { return path.Replace('\\', '/').Trim('/'); }
    }

    public class ScriptableObject : Object { }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(texture.name); }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    /// <summary>Its pixels are always blank: nothing is rendered to read back.</summary>
    public class Texture2D : Texture
    {
        static readonly byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static uint[] crcTable;
        TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            if (width < 1 || height < 1 || width > 16384 || height > 16384) throw new ArgumentException("Texture has out of range width / height");
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        /// <summary>A valid PNG of width x height blank pixels (RGB for RGB24, else RGBA).</summary>
        public byte[] EncodeToPNG()
        {
            int channels = format == TextureFormat.RGB24 ? 3 : 4;
            var raw = new byte[(width * channels + 1) * height]; // each row: filter 0, then zero bytes
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Fastest)) z.Write(raw, 0, raw.Length);
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = (byte)(channels == 3 ? 2 : 6);
            var png = new MemoryStream();
            png.Write(signature, 0, signature.Length);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Reads the size of a PNG. Other data gives Unity's 8x8 stand-in image and false.</summary>
        public bool LoadImage(byte[] data)
        {
            bool png = data != null && data.Length >= 29 && data.Take(8).SequenceEqual(signature) && Encoding.ASCII.GetString(data, 12, 4) == "IHDR";
            width = png ? ReadBigEndian(data, 16) : 8;
            height = png ? ReadBigEndian(data, 20) : 8;
            format = TextureFormat.RGBA32;
            return png;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            var crc = new byte[4];
            BigEndian(crc, 0, (int)~Crc(data, Crc(head.Skip(4).ToArray(), 0xFFFFFFFF)));
            s.Write(crc, 0, 4);
        }

        static uint Crc(byte[] data, uint crc)
        {
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    crcTable[n] = c;
                }
            }
            foreach (var b in data) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc;
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static int ReadBigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
    }

    /// <summary>Particles aren't simulated here.</summary>
    public class ParticleSystem : Component
    {
        Gradient lifetimeColor;

        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

        public void Emit(int count) { }

        /// <summary>Writes through to its system, as Unity's module structs do.</summary>
        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem system;
            internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }
            public Gradient color { get { return system.lifetimeColor; } set { system.lifetimeColor = value; } }
        }
    }

    /// <summary>The legacy particle component; the game only looks it up.</summary>
    public class ParticleEmitter : Component { }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}

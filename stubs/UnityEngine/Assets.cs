// Stand-in for Unity's assets and their loading: Resources (the app package's text assets are the files
// {Application.dataPath}/Resources/<path>.bytes, as the host packs them; other text is not found and art is a blank
// placeholder), AssetBundle (a bundle file is read from disk: a zip archive's entries are its
// assets, any other file is its main asset), TextAsset, textures, clips, fonts, materials and shaders.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            s_cache.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = type.FullName + ":" + path;
            Object asset;
            if (s_cache.TryGetValue(key, out asset) && asset)
                return asset;
            string file = Path.Combine(Application.dataPath, "Resources", path + ".bytes");
            asset = Assets.Make(Assets.LastPart(path), type, File.Exists(file) ? File.ReadAllBytes(file) : null);
            if (asset != null)
                s_cache[key] = asset;
            return asset;
        }

        /// <summary>
        /// The asset is loaded at once inside this call, while Unity loads it in the background
        /// over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest request = new ResourceRequest();
            request.m_asset = Load(path, type);
            return request;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            if ((object)assetToUnload == null)
                return;
            foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(s_cache))
            {
                if (ReferenceEquals(pair.Value, assetToUnload))
                    s_cache.Remove(pair.Key);
            }
        }

        /// <summary>
        /// This stub frees nothing and only returns a new operation, while Unity unloads assets
        /// that nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    internal static class Assets
    {
        internal static string LastPart(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash >= 0 ? path.Substring(slash + 1) : path;
        }

        // Text and data come from the bytes found (none: null); art is a blank placeholder.
        internal static Object Make(string name, Type type, byte[] bytes)
        {
            Object asset = null;
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                if (bytes != null)
                    asset = new TextAsset(bytes);
            }
            else if (type == typeof(GameObject))
                asset = GameObject.CreatePlaceholderAsset(name);
            else if (type == typeof(Texture) || type == typeof(Texture2D))
                asset = new Texture2D(0, 0);
            else if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                asset = (Object)Activator.CreateInstance(type, true);
            if (asset != null)
                asset.name = name;
            return asset;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        internal TextAsset(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_bytes; }
        }

        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class AssetBundle : Object
    {
        private readonly Dictionary<string, byte[]> m_entries = new Dictionary<string, byte[]>();
        private readonly byte[] m_bytes;
        private readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();

        private AssetBundle(byte[] bytes)
        {
            m_bytes = bytes;
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.Name.Length == 0)
                            continue;
                        using (Stream s = entry.Open())
                        {
                            MemoryStream ms = new MemoryStream();
                            s.CopyTo(ms);
                            m_entries[Path.GetFileNameWithoutExtension(entry.Name)] = ms.ToArray();
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                m_entries.Clear();
            }
        }

        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path))
                return null;
            AssetBundle bundle = new AssetBundle(File.ReadAllBytes(path));
            bundle.name = Path.GetFileNameWithoutExtension(path);
            return bundle;
        }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return binary == null ? null : new AssetBundle(binary);
        }

        internal static AssetBundle FromBytes(byte[] binary)
        {
            return new AssetBundle(binary);
        }

        public Object mainAsset
        {
            get
            {
                if (m_entries.Count == 0)
                    return new TextAsset(m_bytes);
                if (m_entries.Count == 1)
                {
                    foreach (KeyValuePair<string, byte[]> pair in m_entries)
                        return Load(pair.Key, typeof(TextAsset));
                }
                return null;
            }
        }

        public Object Load(string name, Type type)
        {
            if (m_destroyed)
                return null;
            type = type ?? typeof(Object);
            string key = type.FullName + ":" + name;
            Object asset;
            if (m_loaded.TryGetValue(key, out asset))
                return asset;
            byte[] bytes;
            m_entries.TryGetValue(name, out bytes);
            asset = Assets.Make(name, type, bytes);
            if (asset != null)
                m_loaded[key] = asset;
            return asset;
        }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            AssetBundleRequest request = new AssetBundleRequest();
            request.m_asset = Load(name, type);
            return request;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in m_loaded.Values)
                    Object.DestroyNow(asset);
            }
            m_loaded.Clear();
            m_destroyed = true;
        }
    }

    public class Texture : Object
    {
        protected int m_width;
        protected int m_height;

        public virtual int width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public virtual int height
        {
            get { return m_height; }
            set { m_height = value; }
        }
    }

    // A texture's pixels; ReadPixels reads a blank (black) screen, since nothing is rendered.
    public class Texture2D : Texture
    {
        private Color[] m_pixels;

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, false)
        {
        }

        /// <summary>
        /// The format and mipmap arguments are ignored: pixels are kept as Colors with no mip
        /// levels, while Unity stores them in the given format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_width = Math.Max(0, width);
            m_height = Math.Max(0, height);
            m_pixels = new Color[m_width * m_height];
        }

        public Color[] GetPixels()
        {
            return (Color[])m_pixels.Clone();
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = destY; y < destY + (int)source.height && y < m_height; y++)
                for (int x = destX; x < destX + (int)source.width && x < m_width; x++)
                    m_pixels[y * m_width + x] = Color.black;
        }

        /// <summary>
        /// The body is empty here; Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        // A PNG of the pixels (8-bit RGBA, rows from the top as PNG wants them).
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = m_height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < m_width; x++)
                {
                    Color c = m_pixels[y * m_width + x];
                    raw.WriteByte((byte)(Mathf.Clamp01(c.r) * 255f));
                    raw.WriteByte((byte)(Mathf.Clamp01(c.g) * 255f));
                    raw.WriteByte((byte)(Mathf.Clamp01(c.b) * 255f));
                    raw.WriteByte((byte)(Mathf.Clamp01(c.a) * 255f));
                }
            }
            MemoryStream idat = new MemoryStream();
            using (ZLibStream z = new ZLibStream(idat, CompressionLevel.Optimal, true))
                raw.WriteTo(z);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, m_width);
            WriteInt(header, 4, m_height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", idat.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            WriteInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            crc ^= 0xFFFFFFFF;
            byte[] crcBytes = new byte[4];
            WriteInt(crcBytes, 0, (int)crc);
            s.Write(crcBytes, 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        public int depth;

        public RenderTexture(int width, int height, int depth)
        {
            m_width = width;
            m_height = height;
            this.depth = depth;
        }

        private bool m_created;

        /// <summary>
        /// This only sets a flag and allocates nothing, while Unity creates the texture on the GPU.
        /// </summary>
        public bool Create()
        {
            m_created = true;
            return true;
        }

        public bool IsCreated()
        {
            return m_created;
        }

        public void Release()
        {
            m_created = false;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// This is always 0 here, while Unity gives the clip's length in seconds.
        /// </summary>
        public float length
        {
            get { return 0f; }
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// The body is empty here; Unity adds the glyphs to the font's texture.
        /// </summary>
        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// A shader is made and cached for any name here, while Unity returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                s_shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        internal Material()
        {
        }

        public Color color
        {
            set { m_properties["_Color"] = value; }
        }

        /// <summary>
        /// This is true only for a property that has already been set on this material, while Unity
        /// asks the shader whether it declares the property.
        /// </summary>
        public bool HasProperty(string propertyName)
        {
            return m_properties.ContainsKey(propertyName);
        }

        public void SetVector(string propertyName, Vector4 vector)
        {
            m_properties[propertyName] = vector;
        }

        public void SetFloat(string propertyName, float value)
        {
            m_properties[propertyName] = value;
        }
    }
}

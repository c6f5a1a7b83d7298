// Stand-in for Unity's rendering: renderers, sprites, textures, meshes, materials, GL and Graphics keep state only; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private int m_SortingOrder;
        [SerializeField] private string m_SortingLayerName = "Default";

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
        public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField] private Mesh m_Mesh;

        public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];

        public Mesh()
        {
        }

        internal bool isDynamic { get; private set; }
        internal bool isReadable { get; private set; } = true;
        internal bool isUploaded { get; private set; }
        internal Bounds bounds { get; private set; }

        public Vector3[] vertices
        {
            get { return (Vector3[])_vertices.Clone(); }
            set
            {
                _vertices = (Vector3[])(value ?? new Vector3[0]).Clone();
                isUploaded = false;
            }
        }

        public int[] triangles { get; set; } = new int[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public Vector2[] uv { get; set; } = new Vector2[0];

        public void MarkDynamic()
        {
            isDynamic = true;
        }

        public void UploadMeshData(bool markNoLongerReadable)
        {
            isUploaded = true;
            isReadable = !markNoLongerReadable;
        }

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            var b = new Bounds(_vertices[0], Vector3.zero);
            foreach (var v in _vertices)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }
    }

    /// <summary>A blank sprite: a rect of 100 x 100 pixels on a texture of that size.</summary>
    public sealed class Sprite : Object
    {
        [SerializeField] private Rect m_Rect = new Rect(0f, 0f, 100f, 100f);
        [SerializeField] private Texture2D m_Texture;

        public Rect textureRect => m_Rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot argument is ignored here, while Unity stores it on the sprite and uses it
            // to place the sprite's mesh.
            return new Sprite { m_Texture = texture, m_Rect = rect };
        }

        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(Mathf.CeilToInt(m_Rect.xMax), Mathf.CeilToInt(m_Rect.yMax)) { name = name };
                }
                return m_Texture;
            }
        }
    }

    public class Texture : Object
    {
        [SerializeField] private int m_Width;
        [SerializeField] private int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public TextureWrapMode wrapMode { get; set; }
    }

    /// <summary>Pixels kept in memory (transparent when new); EncodeToPNG writes them as a real PNG file.</summary>
    public sealed class Texture2D : Texture
    {
        private Color32[] _pixels;

        private Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Takes the size from a PNG's header; the pixels start transparent.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only PNG data passes this check and no pixels are decoded, whereas Unity's LoadImage
            // also accepts JPG and replaces the texture's pixels with the decoded image.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
            {
                return false;
            }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        private Color32[] Pixels
        {
            get
            {
                if (_pixels == null || _pixels.Length != width * height)
                {
                    _pixels = new Color32[Math.Max(0, width * height)];
                }
                return _pixels;
            }
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            Color32[] pixels = Pixels;
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.WriteByte(c.r);
                    raw.WriteByte(c.g);
                    raw.WriteByte(c.b);
                    raw.WriteByte(c.a);
                }
            }
            var compressed = new MemoryStream();
            using (var zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                raw.Position = 0;
                raw.CopyTo(zlib);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new MemoryStream();
            WriteBigEndian(header, (uint)width);
            WriteBigEndian(header, (uint)height);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            WriteChunk(png, "IHDR", header.ToArray());
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            WriteBigEndian(stream, (uint)data.Length);
            var typeAndData = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                typeAndData[i] = (byte)type[i];
            }
            Array.Copy(data, 0, typeAndData, 4, data.Length);
            stream.Write(typeAndData, 0, typeAndData.Length);
            WriteBigEndian(stream, Crc32(typeAndData));
        }

        private static void WriteBigEndian(Stream stream, uint value)
        {
            stream.WriteByte((byte)(value >> 24));
            stream.WriteByte((byte)(value >> 16));
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        private static uint Crc32(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
    }

    /// <summary>A render target: records what was cleared and drawn into it.</summary>
    public sealed class RenderTexture : Texture
    {
        private static readonly List<RenderTexture> _temporaries = new List<RenderTexture>();

        internal readonly List<KeyValuePair<Rect, Texture>> _draws = new List<KeyValuePair<Rect, Texture>>();
        internal Color _clearColor;

        private RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            // The depth argument is ignored here; Unity uses it to create a depth buffer for the
            // render texture.
            this.height = height;
        }

        public static RenderTexture active { get; set; }

        public static RenderTexture GetTemporary(int width, int height)
        {
            var texture = new RenderTexture(width, height, 0);
            _temporaries.Add(texture);
            return texture;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            _temporaries.Remove(temp);
            if (active == temp)
            {
                active = null;
            }
        }
    }

    public sealed class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Vector2> _textureScales = new Dictionary<string, Vector2>();

        public Material()
        {
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public void SetTextureScale(string name, Vector2 value)
        {
            _textureScales[name] = value;
        }
    }

    /// <summary>Immediate-mode state: the matrix stack and clearing of the active render texture.</summary>
    public static class GL
    {
        private static readonly Stack<Rect> _matrices = new Stack<Rect>();
        private static Rect _pixelMatrix;

        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
            RenderTexture target = RenderTexture.active;
            // Only a colour clear of an active render texture is recorded, and clearDepth is
            // ignored; Unity also clears depth and, with no active render texture, clears the
            // screen.
            if (clearColor && target != null)
            {
                target._draws.Clear();
                target._clearColor = backgroundColor;
            }
        }

        public static void PushMatrix()
        {
            _matrices.Push(_pixelMatrix);
        }

        public static void PopMatrix()
        {
            _pixelMatrix = _matrices.Pop();
        }

        public static void LoadPixelMatrix(float left, float right, float bottom, float top)
        {
            _pixelMatrix = new Rect(left, bottom, right - left, top - bottom);
        }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder)
        {
            // The source rect and borders are ignored, and the material in the overload below too;
            // Unity uses them to pick the part of the texture and how it is drawn.
            Draw(screenRect, texture);
        }

        public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
        {
            Draw(screenRect, texture);
        }

        private static void Draw(Rect screenRect, Texture texture)
        {
            RenderTexture.active?._draws.Add(new KeyValuePair<Rect, Texture>(screenRect, texture));
        }
    }

    /// <summary>Editor drawing: the spheres asked for are kept for the scene view, which the player does not have.</summary>
    public static class Gizmos
    {
        internal static readonly List<KeyValuePair<Vector3, float>> WireSpheres = new List<KeyValuePair<Vector3, float>>();

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            WireSpheres.Add(new KeyValuePair<Vector3, float>(center, radius));
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SelectionBase : Attribute
    {
    }
}

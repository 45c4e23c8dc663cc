// A plain stand-in for Unity's asset types (AudioClip, Texture, Texture2D, Sprite, Material, Font, TextAsset): blank placeholders.
namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        public float length { get; internal set; }
        public int samples { get; internal set; }
        public int channels { get; internal set; } = 1;
        public int frequency { get; internal set; } = 44100;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public partial class Texture2D : Texture
    {
        internal byte[] data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D() : this(2, 2) { }
        // Without an image decoder the texture keeps its size and the raw bytes.
        public bool LoadImage(byte[] bytes) { data = bytes; return bytes != null && bytes.Length > 0; }
        /// <summary>
        /// Does nothing here; Unity converts the texture's pixels to a compressed format.
        /// </summary>
        public void Compress(bool highQuality) { }
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
        /// <summary>
        /// pixelsPerUnit is dropped here; Unity keeps it as the sprite's pixelsPerUnit.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public partial class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public partial class Font : Object { }

    public partial class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }
}

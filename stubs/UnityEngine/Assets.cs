// Stand-in for Unity's assets, sound and particles: blank, they keep what is set and draw or play nothing.
namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

    public sealed class Texture2D : Object
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { this.width = width; this.height = height; }
        public int width { get; }
        public int height { get; }
        /// <summary>
        /// ReadPixels copies nothing, and EncodeToJPG returns the same fixed bytes for any texture;
        /// Unity copies the screen pixels and encodes them.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }
        public byte[] EncodeToJPG() => new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 };
    }

    public sealed class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    public sealed class AudioClip : Object { }

    public sealed class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public void Play() { if (!mute && clip != null && isActiveAndEnabled) Engine.Log("sound: " + clip.name); }
        public void Stop() { }
    }

    public sealed class ParticleSystem : Component
    {
        public void Play() { }
    }
}

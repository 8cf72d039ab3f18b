// Stand-in for the game engine (UnityEngine): textures, sprites and fonts as plain data.
namespace UnityEngine
{
    public enum RenderTextureFormat { ARGB32 = 0 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        static Texture2D s_White;
        Texture2D() { }
        public static Texture2D whiteTexture => s_White ? s_White : s_White = new Texture2D { width = 4, height = 4, name = "UnityWhite" };
    }

    public class RenderTexture : Texture
    {
        RenderTexture() { }
        static readonly System.Collections.Generic.List<RenderTexture> s_Released = new System.Collections.Generic.List<RenderTexture>();
        // A released temporary texture of the same size is handed out again before a new one is made.
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            RenderTexture t = s_Released.Find(r => r.width == width && r.height == height);
            if (t is null) return new RenderTexture { width = width, height = height, name = "TempBuffer " + width + "x" + height };
            s_Released.Remove(t);
            return t;
        }
        public static void ReleaseTemporary(RenderTexture temp) { s_Released.Add(temp); }
    }

    public class Sprite : Object
    {
        Sprite() { }
    }

    public class Font : Object { }
}

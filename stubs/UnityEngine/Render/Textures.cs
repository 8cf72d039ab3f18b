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
        // Nothing releases a temporary texture for reuse, so each is new.
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) =>
            new RenderTexture { width = width, height = height, name = "TempBuffer " + width + "x" + height };
    }

    public class Sprite : Object
    {
        Sprite() { }
    }

    public class Font : Object { }
}

// Stand-in for the game engine (UnityEngine): textures, sprites and fonts as plain data.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, Default = 7 }

    public class Texture : Object
    {
        protected int m_Width, m_Height;
        public int width { get => m_Width; set => m_Width = value; }
        public int height { get => m_Height; set => m_Height = value; }
    }

    public class Texture2D : Texture
    {
        static Texture2D s_White;
        Texture2D() { }
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
        public static Texture2D whiteTexture => s_White ? s_White : s_White = new Texture2D(4, 4) { name = "UnityWhite" };
    }

    public class RenderTexture : Texture
    {
        static readonly List<RenderTexture> s_Pool = new List<RenderTexture>();
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default) { m_Width = width; m_Height = height; this.depth = depth; this.format = format; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool Create() => true;
        public void Release() { }
        // Temporary textures: one released earlier with the same description is handed out again.
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            lock (s_Pool)
            {
                var i = s_Pool.FindIndex(t => t && t.width == width && t.height == height && t.depth == depthBuffer && t.format == format);
                if (i >= 0) { var t = s_Pool[i]; s_Pool.RemoveAt(i); return t; }
            }
            return new RenderTexture(width, height, depthBuffer, format) { name = "TempBuffer " + width + "x" + height };
        }
        public static void ReleaseTemporary(RenderTexture t) { if (t) lock (s_Pool) if (!s_Pool.Contains(t)) s_Pool.Add(t); }
    }

    public class Sprite : Object
    {
        Sprite() { }
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public Vector2 pivot { get; set; }
    }

    public class Font : Object
    {
        public Font() { name = ""; }
        public Font(string name) { this.name = name; }
        public Material material { get; set; }
    }
}

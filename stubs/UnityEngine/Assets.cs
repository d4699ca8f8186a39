// Stand-in for Unity's assets: Resources (blank placeholder prefabs, sprites and atlases), Sprite, textures,
// RenderTexture, Graphics, ImageConversion, AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Sprite[]> atlases = new Dictionary<string, Sprite[]>();

        // A ".prefab" path gives a blank placeholder GameObject (an asset, outside the scene); a ".png" or ".jpg"
        // a blank Sprite (or Texture2D) named after the file. Anything else is not found.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Unity's Resources.Load takes the path without its extension, but here the extension
            // decides what is made, so a path without one returns null.
            if (!loaded.TryGetValue(path, out Object asset) || !asset)
            {
                string name = Path.GetFileNameWithoutExtension(path);
                string ext = Path.GetExtension(path).ToLowerInvariant();
                if (ext == ".prefab")
                {
                    GameObject go = new GameObject(name, true, true);
                    go.isAsset = true;
                    asset = go;
                }
                else if (ext == ".png" || ext == ".jpg")
                {
                    asset = typeof(Texture).IsAssignableFrom(systemTypeInstance)
                        ? new Texture2D(4, 4) { name = name }
                        : (Object)Sprite.Blank(name);
                }
                else
                {
                    return null;
                }
                loaded[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        // A sprite atlas: the placeholder file "<assets>/<path>.txt" lists one sprite name per line.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            if (!atlases.TryGetValue(path, out Sprite[] sprites))
            {
                string file = Path.Combine(Application.dataPath, path + ".txt");
                List<Sprite> list = new List<Sprite>();
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        if (line.Trim().Length > 0)
                        {
                            list.Add(Sprite.Blank(line.Trim()));
                        }
                    }
                }
                sprites = list.ToArray();
                atlases[path] = sprites;
            }
            List<Object> result = new List<Object>();
            foreach (Sprite s in sprites)
            {
                if (systemTypeInstance.IsInstanceOfType(s))
                {
                    result.Add(s);
                }
            }
            return result.ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] result = new T[all.Length];
            Array.Copy(all, result, all.Length);
            return result;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(loaded))
            {
                if (pair.Value == assetToUnload)
                {
                    loaded.Remove(pair.Key);
                }
            }
        }
    }

    public enum TextureFormat
    {
        RGBA32 = 4
    }

    public enum RenderTextureFormat
    {
        Default = 7
    }

    public enum RenderTextureReadWrite
    {
        Linear = 1
    }

    public class Texture : Object
    {
        internal int w;
        internal int h;

        public virtual int width
        {
            get { return w; }
            set { w = value; }
        }

        public virtual int height
        {
            get { return h; }
            set { h = value; }
        }
    }

    public sealed class Texture2D : Texture
    {
        [Flags]
        public enum EXRFlags
        {
            None = 0
        }

        internal Color32[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The format and mipChain arguments are ignored, and every texture here is a plain Color32
        /// array; in Unity they set the pixel format and whether mipmaps are made.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Resize(width, height);
        }

        internal void Resize(int width, int height)
        {
            w = width;
            h = height;
            pixels = new Color32[width * height];
        }

        /// <summary>
        /// Does nothing here; in Unity it uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        // Copies from RenderTexture.active, which holds only blank pixels in the stand-in.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < h; y++)
            {
                for (int x = 0; x < (int)source.width && destX + x < w; x++)
                {
                    pixels[(destY + y) * w + destX + x] = new Color32(0, 0, 0, 0);
                }
            }
        }

        internal override Object CloneAsset()
        {
            Texture2D copy = (Texture2D)base.CloneAsset();
            copy.pixels = (Color32[])pixels.Clone();
            return copy;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            w = width;
            h = height;
        }

        /// <summary>
        /// Unity hands out pooled textures, and ReleaseTemporary returns them to the pool. Here
        /// each call makes a new RenderTexture, ignoring the format and read-write mode, and
        /// releasing does nothing.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format,
            RenderTextureReadWrite readWrite)
        {
            return new RenderTexture(width, height, depthBuffer);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }
    }

    public class Graphics
    {
        // Placeholder art has no pixels to draw.
        public static void Blit(Texture source, RenderTexture dest)
        {
        }
    }

    public static class ImageConversion
    {
        // PNG with RGBA pixels, stored bottom row first as Unity's textures are.
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                for (int y = tex.height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < tex.width; x++)
                    {
                        Color32 c = tex.pixels[y * tex.width + x];
                        z.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
                    }
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)tex.width);
            WriteBigEndian(header, 4, (uint)tex.height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        public static byte[] EncodeToJPG(this Texture2D tex, int quality)
        {
            throw new NotSupportedException("JPG encoding of placeholder art is not available in the engine stand-in.");
        }

        public static byte[] EncodeToTGA(this Texture2D tex)
        {
            byte[] data = new byte[18 + tex.width * tex.height * 4];
            data[2] = 2;
            data[12] = (byte)tex.width;
            data[13] = (byte)(tex.width >> 8);
            data[14] = (byte)tex.height;
            data[15] = (byte)(tex.height >> 8);
            data[16] = 32;
            data[17] = 8;
            int i = 18;
            foreach (Color32 c in tex.pixels)
            {
                data[i++] = c.b;
                data[i++] = c.g;
                data[i++] = c.r;
                data[i++] = c.a;
            }
            return data;
        }

        public static byte[] EncodeToEXR(this Texture2D tex, Texture2D.EXRFlags flags = Texture2D.EXRFlags.None)
        {
            throw new NotSupportedException("EXR encoding of placeholder art is not available in the engine stand-in.");
        }

        // Reads the size from a PNG header; the pixels stay blank.
        public static bool LoadImage(Texture2D tex, byte[] data, bool markNonReadable)
        {
            // Unity's LoadImage is an extension method that also decodes JPG and fills the pixels.
            // This one is called as ImageConversion.LoadImage(tex, data, flag) and accepts only
            // data that starts with the PNG signature. It takes the width and height from the IHDR
            // chunk, so JPG bytes return false and leave the texture unchanged.
            if (data == null || data.Length < 24 || data[0] != 137 || data[1] != 80)
            {
                return false;
            }
            tex.Resize((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19],
                (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
            return true;
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        internal static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            return ~crc;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            WriteBigEndian(len, 0, (uint)data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            byte[] crc = new byte[4];
            WriteBigEndian(crc, 0, Crc32(body));
            s.Write(crc, 0, 4);
        }
    }

    public sealed class Sprite : Object
    {
        private Texture2D tex;
        private Rect spriteRect;
        private Vector2 spritePivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { tex = texture, spriteRect = rect, spritePivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
        }

        internal static Sprite Blank(string name)
        {
            Sprite s = Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }
    }

    public class AssetBundle : Object
    {
    }
}

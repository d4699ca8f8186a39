/*
 * Thin helpers over Unity's texture encode and decode calls. LoadTexture and CreateSprite(byte[])
 * both decode bytes into a new 2x2 RGBA32 texture without mipmaps, and LoadImage resizes it to the
 * image. If decoding fails, the texture is destroyed and an exception is thrown, so callers get
 * either a usable result or an exception.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Hotfix
{
    public static class Texture2DHelper
    {
        /// <summary>
        /// 编码到TGA
        /// </summary>
        public static byte[] EncodeToTGA(Texture2D tex)
        {
            return tex.EncodeToTGA();
        }

        /// <summary>
        /// 编码到PNG
        /// </summary>
        public static byte[] EncodeToPNG(Texture2D tex)
        {
            return tex.EncodeToPNG();
        }

        /// <summary>
        /// 编码到JPG
        /// </summary>
        public static byte[] EncodeToJPG(Texture2D tex)
        {
            // Uses a JPG quality of 75.
            return EncodeToJPG(tex, 75);
        }

        /// <summary>
        /// 编码到JPG
        /// </summary>
        public static byte[] EncodeToJPG(Texture2D tex, int qulity)
        {
            return tex.EncodeToJPG(qulity);
        }

        /// <summary>
        /// 编码到EXR
        /// </summary>
        public static byte[] EncodeToEXR(Texture2D tex)
        {
            return tex.EncodeToEXR();
        }

        /// <summary>
        /// 加载一个图片到Texture2D
        /// </summary>
        public static bool LoadImage(Texture2D tex, byte[] data, bool markNonReadable)
        {
            // Returns false when the bytes cannot be decoded. With markNonReadable set, the pixel
            // data is not kept readable on the CPU, so the texture cannot be read back or encoded
            // again afterwards.
            return ImageConversion.LoadImage(tex, data, markNonReadable);
        }

        /// <summary>
        /// 加载Texture2D
        /// </summary>
        public static Texture2D LoadTexture(byte[] data, bool markNonReadable)
        {
            var texture2D = CreateTexture2D(2, 2);
            if (LoadImage(texture2D, data, markNonReadable))
            {
                return texture2D;
            }

            // The texture that failed to decode is destroyed before the throw, so it does not
            // linger with no owner.
            UnityEngine.Object.Destroy(texture2D);
            throw new Exception("读取流失败: LoadTexture");
        }

        /// <summary>
        /// 创建Texture2D
        /// </summary>
        public static Texture2D CreateTexture2D(int width, int height, TextureFormat tf = TextureFormat.RGBA32)
        {
            // The false argument leaves out the mipmap chain.
            return new Texture2D(width, height, tf, false);
        }

        /// <summary>
        /// 加载Sprite
        /// </summary>
        public static Sprite CreateSprite(byte[] bytes, bool markNonReadable)
        {
            var texture2D = CreateTexture2D(2, 2);
            if (LoadImage(texture2D, bytes, markNonReadable))
            {
                return CreateSprite(texture2D);
            }

            UnityEngine.Object.Destroy(texture2D);
            throw new Exception("读取流失败: CreateSprite");
        }

        /// <summary>
        /// Texture2D转Sprite
        /// </summary>
        public static Sprite CreateSprite(Texture2D tex)
        {
            // The sprite covers the whole texture and pivots on its center; a 256x128 texture
            // gives Rect(0, 0, 256, 128).
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
    }
}

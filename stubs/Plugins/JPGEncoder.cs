// Stand-in for the JPGEncoder helper: a texture's pixels to JPEG bytes, handed on to
// StbImageWriteSharp. Encoding is done at once, so isDone is true when it returns.
using System.IO;
using StbImageWriteSharp;
using UnityEngine;

public class JPGEncoder
{
    readonly byte[] bytes;
    public bool isDone { get; private set; }

    public JPGEncoder(Texture2D texture, float quality)
    {
        Color[] pixels = texture.GetPixels();
        int w = texture.width, h = texture.height;
        byte[] rgb = new byte[w * h * 3];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                Color c = pixels[(h - 1 - y) * w + x];
                int i = (y * w + x) * 3;
                rgb[i] = (byte)(Mathf.Clamp01(c.r) * 255); rgb[i + 1] = (byte)(Mathf.Clamp01(c.g) * 255); rgb[i + 2] = (byte)(Mathf.Clamp01(c.b) * 255);
            }
        using (MemoryStream ms = new MemoryStream())
        {
            new ImageWriter().WriteJpg(rgb, w, h, ColorComponents.RedGreenBlue, ms, (int)quality);
            bytes = ms.ToArray();
        }
        isDone = true;
    }

    public byte[] GetBytes() { return bytes; }
}

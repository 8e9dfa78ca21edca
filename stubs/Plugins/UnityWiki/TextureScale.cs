// Stand-in for the Unity-wiki drop-in script TextureScale (not the original file): Bilinear resizes a
// Texture2D in place by bilinear sampling of its pixels.
using UnityEngine;

public class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        int oldWidth = tex.width;
        int oldHeight = tex.height;
        Color[] source = tex.GetPixels();
        Color[] target = new Color[newWidth * newHeight];

        float ratioX = newWidth > 1 ? (oldWidth - 1) / (float)(newWidth - 1) : 0f;
        float ratioY = newHeight > 1 ? (oldHeight - 1) / (float)(newHeight - 1) : 0f;

        for (int y = 0; y < newHeight; y++)
        {
            float sy = y * ratioY;
            int y0 = Mathf.Min((int)sy, oldHeight - 1);
            int y1 = Mathf.Min(y0 + 1, oldHeight - 1);
            float fy = sy - y0;
            for (int x = 0; x < newWidth; x++)
            {
                float sx = x * ratioX;
                int x0 = Mathf.Min((int)sx, oldWidth - 1);
                int x1 = Mathf.Min(x0 + 1, oldWidth - 1);
                float fx = sx - x0;

                Color bottom = Color.Lerp(source[y0 * oldWidth + x0], source[y0 * oldWidth + x1], fx);
                Color top = Color.Lerp(source[y1 * oldWidth + x0], source[y1 * oldWidth + x1], fx);
                target[y * newWidth + x] = Color.Lerp(bottom, top, fy);
            }
        }

        tex.Resize(newWidth, newHeight);
        tex.SetPixels(target);
        tex.Apply();
    }
}

/*
 * Resizes a texture in place: each new pixel is a bilinear blend of the four old pixels around the
 * spot it maps to, with the corners of the old and new textures lined up.
 */
using UnityEngine;

public class TextureScaler 
{
	public static void Bilinear (Texture2D tex, int width, int height)
	{
		Color[] oldPixels = tex.GetPixels ();
		int oldWidth = tex.width;
		int oldHeight = tex.height;
		float ratioX = (float)(oldWidth - 1) / Mathf.Max (width - 1, 1);
		float ratioY = (float)(oldHeight - 1) / Mathf.Max (height - 1, 1);
		Color[] newPixels = new Color[width * height];

		for (int y = 0; y < height; y++) {
			int y0 = (int)(y * ratioY);
			int y1 = Mathf.Min (y0 + 1, oldHeight - 1);
			float yLerp = y * ratioY - y0;
			for (int x = 0; x < width; x++) {
				int x0 = (int)(x * ratioX);
				int x1 = Mathf.Min (x0 + 1, oldWidth - 1);
				float xLerp = x * ratioX - x0;
				Color bottom = Color.Lerp (oldPixels [y0 * oldWidth + x0], oldPixels [y0 * oldWidth + x1], xLerp);
				Color top = Color.Lerp (oldPixels [y1 * oldWidth + x0], oldPixels [y1 * oldWidth + x1], xLerp);
				newPixels [y * width + x] = Color.Lerp (bottom, top, yLerp);
			}
		}

		tex.Resize (width, height);
		tex.SetPixels (newPixels);
		tex.Apply ();
	}
}

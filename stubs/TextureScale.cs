// A small working replacement for TextureScale, a community script the game used (not part of
// the Unity engine), written from its one caller: Point resizes a texture in place by
// nearest-neighbour sampling.
using UnityEngine;

public class TextureScale {
	public static void Point(Texture2D tex, int newWidth, int newHeight) {
		Color[] old = tex.GetPixels();
		int oldWidth = tex.width, oldHeight = tex.height;
		Color[] scaled = new Color[newWidth * newHeight];
		for (int y = 0; y < newHeight; y++)
			for (int x = 0; x < newWidth; x++)
				scaled[y * newWidth + x] = old[y * oldHeight / newHeight * oldWidth + x * oldWidth / newWidth];
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(scaled);
		tex.Apply();
	}
}

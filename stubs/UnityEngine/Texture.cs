// Stand-in for the Unity engine: textures and sprites, blank placeholder art.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public sealed class Texture2D : Texture
	{
		// The pixels set so far, row by row from the bottom; a new texture is blank.
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public int width { get; }
		public int height { get; }

		public void SetPixel(int x, int y, Color color)
		{
			// A point outside the texture is dropped here; Unity clamps or repeats it by the wrap
			// mode.
			if (x >= 0 && x < width && y >= 0 && y < height) pixels[y * width + x] = color;
		}

		// Uploads the pixels to the graphics card in Unity; there is none here.
		public void Apply()
		{
		}
	}

	public sealed class Sprite : Object
	{
		// The part of a texture that the sprite shows, and its pivot (0 to 1 across that part).
		Texture2D texture;
		Rect rect;
		Vector2 pivot;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}
	}
}

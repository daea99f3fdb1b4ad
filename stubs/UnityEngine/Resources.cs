// Stand-in for the Unity engine: Resources, with no asset files: a texture asked for is a blank placeholder.
namespace UnityEngine
{
	public static class Resources
	{
		// The game loads only dialog background images (Texture2D); anything else is not found.
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(Texture2D)) return null;
			Texture2D blank = new Texture2D(1, 1);
			blank.name = path;
			return (T)(Object)blank;
		}
	}
}

// Stand-in for the Unity engine: PlayerPrefs, kept in a file under the data folder (the game only calls Save).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> keys = new Dictionary<string, string>();

		// Writes the keys, one "key=value" a line.
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> k in keys) lines.Add(k.Key + "=" + k.Value);
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"), lines);
		}
	}
}

using System.IO;
using UnityEngine;

public static class FileUtility
{
	/// <summary>Makes the folder (a path under Application.dataPath, Windows separators allowed) if missing.</summary>
	public static void CreateFolder(string path)
	{
		Directory.CreateDirectory(Application.dataPath + path.Replace('\\', Path.DirectorySeparatorChar));
	}
}

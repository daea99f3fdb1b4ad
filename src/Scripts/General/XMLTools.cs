using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>Saved data as XML files under Application.persistentDataPath, one a name.</summary>
public static class XMLTools
{
	private static string FilePath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name + ".xml");
	}

	public static void Save<T>(T obj, string name)
	{
		using (FileStream stream = File.Create(FilePath(name)))
			new XmlSerializer(typeof(T)).Serialize(stream, obj);
	}

	/// <summary>The saved object, or null when none was saved under that name.</summary>
	public static T Load<T>(string name) where T : class
	{
		string path = FilePath(name);
		if (!File.Exists(path))
			return null;
		using (FileStream stream = File.OpenRead(path))
			return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
	}

	public static void Delete(string name)
	{
		File.Delete(FilePath(name));
	}
}

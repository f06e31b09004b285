using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Saves are XML files (XmlSerializer) under Application.persistentDataPath.
/// </summary>
public static class SaveGameManager {

	public static string GetPath(string _fileName) {
		return Path.Combine(Application.persistentDataPath, _fileName);
	}

	/// <summary>
	/// Returns null when there is no such file or it cannot be read.
	/// </summary>
	public static ISaveGame LoadSaveGame(string _fileName, Type _type) {
		string path = GetPath(_fileName);
		if (!File.Exists(path)) {
			Debug.LogError("savegame not found: " + path);
			return null;
		}
		try {
			using (FileStream stream = File.OpenRead(path)) {
				return (ISaveGame) new XmlSerializer(_type).Deserialize(stream);
			}
		}
		catch (InvalidOperationException e) {
			Debug.LogError("cannot read savegame " + path + ": " + e.Message);
			return null;
		}
	}

	public static void WriteSaveGame(ISaveGame _saveGame, string _fileName) {
		Directory.CreateDirectory(Application.persistentDataPath);
		using (FileStream stream = File.Create(GetPath(_fileName))) {
			new XmlSerializer(_saveGame.GetType()).Serialize(stream, _saveGame);
		}
	}
}

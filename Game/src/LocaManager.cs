using GarvoMex;
using UnityEngine;

/// <summary>
/// The game's texts: flat ids such as "PROPS_AGE" are entries of the group "game" in the texts
/// file (Resources/texts), which GarvoMex loads on first use. A missing id gives the id itself.
/// </summary>
public static class LocaManager {

	private const string textsResource = "texts";
	private const string group = "game";

	private static bool loaded = false;

	public static string GetString(string _locaId) {
		string text = Lookup(_locaId);
		return text ?? _locaId;
	}

	public static bool Exists(string _locaId) {
		return Lookup(_locaId) != null;
	}

	private static string Lookup(string _locaId) {
		if (_locaId == null) {
			return null;
		}
		if (!loaded) {
			TextAsset texts = (TextAsset) Resources.Load(textsResource);
			if (texts == null) {
				Debug.LogError("texts file not found: " + textsResource);
				return null;
			}
			loaded = ILocaManager.Instance().LoadFromText(texts.bytes);
		}
		return ILocaManager.Instance()[group + "." + _locaId];
	}
}

using UnityEngine;

/// <summary>
/// The background sound of the room, played by the AudioSource beside it while in game.
/// </summary>
public class AtmoSoundPlayer : MonoBehaviour {

	private static AtmoSoundPlayer instance;

	public void Awake() {
		instance = this;
	}

	public static void SetEnabled(bool _enabled) {
		if (_enabled) {
			instance.audio.Play();
		}
		else {
			instance.audio.Stop();
		}
	}
}

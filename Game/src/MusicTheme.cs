using UnityEngine;

/// <summary>
/// The menu music: FadeIn starts it and raises the volume to 1, FadeOut lowers it to 0 and stops
/// it, each over fadeSeconds.
/// </summary>
public class MusicTheme : MonoBehaviour {

	public float fadeSeconds = 1f;

	private float targetVolume;

	public void FadeIn() {
		targetVolume = 1f;
		if (!audio.isPlaying) {
			audio.volume = 0f;
			audio.Play();
		}
	}

	public void FadeOut() {
		targetVolume = 0f;
	}

	public void Update() {
		AudioSource source = audio;
		if (!source.isPlaying) {
			return;
		}
		float step = Time.unscaledDeltaTime / fadeSeconds;
		source.volume = targetVolume > source.volume ? Mathf.Min(source.volume + step, targetVolume)
			: Mathf.Max(source.volume - step, targetVolume);
		if (source.volume <= 0f) {
			source.Stop();
		}
	}
}

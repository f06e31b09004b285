/*
 * Maps each ESound to a clip by its numeric value and plays that clip once at a point, by default
 * at this object's position. Awake publishes the component as Instance, so the last one to wake is
 * the one reached statically. A missing or out-of-range clip only logs a warning and plays
 * nothing.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds: sounds[(int) sound] is the clip of each ESound.
/// </summary>
public class SoundPlayer : MonoBehaviour {

	public enum ESound {
		Button_click,
		POPUP_OPEN,
		TALK_QUEST,
		COMPUTER_NOTIFY,
		ACHIEVEMENT_UNLOCKED,
		Popup_buy,
		PickupItemShelf,
		PickupItemInventory,
		NoPlace,
		WasteBin,
		Decline,
		Feeding_fail,
		ItemEat,
		ItemEatSmall,
		ItemDrink,
		ItemDrinkSmall,
		ItemClean,
		ItemCleanSmall,
		InspectionOk,
		InspectionBad,
		AnimalTooSad,
		npc_matching_success,
		npc_matching_fail,
		vfl_hearts
	}

	public AudioClip[] sounds;

	public static SoundPlayer Instance { get; private set; }

	public void Awake() {
		Instance = this;
	}

	public void Play(ESound _sound) {
		Play(_sound, transform.position);
	}

	public void Play(ESound _sound, Vector3 _position) {
		int index = (int) _sound;
		if (index >= sounds.Length || sounds[index] == null) {
			Debug.LogWarning("no clip for sound: " + _sound);
			return;
		}
		AudioSource.PlayClipAtPoint(sounds[index], _position);
	}
}

using UnityEngine;
using System.Collections;

public class DecoReadCounter : ReadCounter
{
	/// <summary>
	/// Recounts one frame after being enabled so the known-item count has had time to update.
	/// </summary>
	protected void OnEnable() {
		StartCoroutine(OnEnableDelayed());
	}
	
	IEnumerator OnEnableDelayed() {
		yield return new WaitForEndOfFrame();
		
		// update this counter value after 1 frame when the count isn't updated yet
		UpdateCounterValue();
	}

	protected void Start() {
		UpdateCounterValue();
	}

	/// <summary>
	/// Decorations not seen yet, e.g. 12 items with 9 known gives 3; this goes negative if the
	/// known count is larger.
	/// </summary>
	protected override int GetCount() {
		// known deco items
		int knownItems = Game.GetSaveData().numKnownDecoItems;
		int allItems = DecorationManager.GetItemCount();
		int diff = allItems - knownItems;
		Debug.Log("deco read counter count: " + diff);
		return diff;
	}
}

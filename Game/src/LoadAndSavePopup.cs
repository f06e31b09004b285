using System.IO;
using UnityEngine;

/// <summary>
/// The load-and-save popup: each slot shows its saved game's name and stars, or that it is empty.
/// A slot's button starts a new game in an empty slot or loads the saved one; its delete button
/// asks first, then deletes the slot's file.
/// </summary>
public class LoadAndSavePopup : MonoBehaviour {

	public SaveGameSlot[] slots = new SaveGameSlot[0];

	// the file a confirmation popup asks about; the popup itself is gone by then
	private string fileToDelete;

	public void Start() {
		for (int i = 0; i < slots.Length; i++) {
			SaveGameSlot slot = slots[i];
			slot.isEmpty = !File.Exists(SaveGameManager.GetPath(slot.fileName));
			SaveData data = slot.isEmpty ? null : (SaveData) SaveGameManager.LoadSaveGame(slot.fileName, typeof(SaveData));
			UITextField label = slot.button.GetComponentInChildren<UITextField>();
			if (data == null) {
				label.SetLocalizedText("SAVEGAME_EMPTY");
				slot.stars.SetText(string.Empty);
			}
			else {
				label.SetText(data.name);
				slot.stars.SetText(LocaManager.GetString("SAVEGAME_STARS") + ": " + data.stars);
			}
			Utils.SetActiveRecursively(slot.deleteButton.gameObject, !slot.isEmpty);
			slot.button.target = gameObject;
			slot.button.method = "OnSlotClicked";
			slot.deleteButton.target = gameObject;
			slot.deleteButton.method = "OnDeleteClicked";
		}
	}

	private SaveGameSlot FindSlot(GameObject _button) {
		foreach (SaveGameSlot slot in slots) {
			if (slot.button.gameObject == _button || slot.deleteButton.gameObject == _button) {
				return slot;
			}
		}
		return null;
	}

	public void OnSlotClicked(EventInfo _info) {
		SaveGameSlot slot = FindSlot(_info.caller);
		MenuController.ClosePopup();
		if (slot.isEmpty) {
			Game.CreateNewSaveGame(slot);
			Game.StartPlaying();
		}
		else {
			Game.LoadSaveGame(slot.fileName);
		}
	}

	/// <summary>
	/// The confirmation replaces this popup, so its answer goes to a helper object that outlives it.
	/// </summary>
	public void OnDeleteClicked(EventInfo _info) {
		GameObject helper = new GameObject("DeleteSaveGame");
		LoadAndSavePopup asker = helper.AddComponent<LoadAndSavePopup>();
		asker.fileToDelete = FindSlot(_info.caller).fileName;
		Game.GetMenuController().Confirm(LocaManager.GetString("SAVEGAME_DELETE_CONFIRM"), helper, "OnDeleteConfirmed", "OnDeleteCancelled");
	}

	public void OnDeleteConfirmed(EventInfo _info) {
		File.Delete(SaveGameManager.GetPath(fileToDelete));
		Debug.Log("savegame deleted: " + fileToDelete);
		OnDeleteCancelled(_info);
	}

	public void OnDeleteCancelled(EventInfo _info) {
		Destroy(gameObject);
		Game.GetMenuController().ShowPopup(PopupType.LoadAndSave, PopupBehavior.ReopenIfAlreadyPresent);
	}
}

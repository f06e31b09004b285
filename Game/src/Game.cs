/*
 * Holds the running session behind one static instance: the current save data, the file it is
 * written to, and the switch between main menu and play. LoadSaveGame or CreateNewSaveGame set the
 * save. StartPlaying resets the scene, then turns on quests, in-game UI, decorations, save data
 * and the day cycle. StopPlaying drops the save and brings back the menu. Other classes reach the
 * save and the subsystems through the static getters, which need the instance to exist.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public MenuController menuController;
	public AnimalFactory animalFactory;
	public DayCycle dayCycle;
	public QuestHandler questHandler;
	
	[SerializeField]
	SaveData saveGame = null;
	
	private static Game instance = null;
	/// <summary>
	/// The file the next Save writes to; a new slot replaces it with the slot's file, and loading
	/// replaces it with the loaded file.
	/// </summary>
	private string currentSaveGameFile = "petworld.sav";

	public Game()
	{
		Game.instance = this;
	}
	
	public void Start() {
		HUDFPS fpsScript = (HUDFPS)FindObjectOfType(typeof (HUDFPS));
		fpsScript.enabled = false;
	}

	public void Update() {
		Utils.UpdateFingerPos();
	}
	
	public static SaveData GetSaveData() {
		if (Game.instance == null || Game.instance.saveGame == null) {
			Debug.LogWarning("accessing savedata which is not set yet, or already deleted");
			return null;
		}
		return Game.instance.saveGame;
	}
	
	private static void ResetScene() {
		MinigameManager.StopGame();
		CameraControl.GetInstance().ResetMoveTarget();
		Inventory.ResetItems();
		Game.instance.animalFactory.ClearBoxes();
		DecorationManager.HideAll();
	}
	
	/// <summary>
	/// Only builds a fresh save named after the slot's localized text; it neither starts play nor
	/// writes anything to disk.
	/// </summary>
	public static void CreateNewSaveGame(SaveGameSlot _slot) {
		Game.instance.saveGame = new SaveData();
		Game.instance.currentSaveGameFile = _slot.fileName;
		
		Game.instance.saveGame.name = LocaManager.GetString(_slot.locaId);
	}
	
	public static void SetSaveGameName(string _name) {
		Game.instance.saveGame.name = _name;
		Game.Save();
	}
	
	private static void UnloadSaveGame()
	{
		if (Game.instance.saveGame == null) {
			return;
		}
		
		Game.instance.saveGame = null;
	}
	
	public static void LoadSaveGame(string _fileName) {
		UnloadSaveGame();
		
		Debug.Log("loading savegame...");
		SaveData data = (SaveData) SaveGameManager.LoadSaveGame(_fileName, typeof (SaveData));
		Game.instance.saveGame = data;
		Game.instance.currentSaveGameFile = _fileName;
		
		Debug.Log("savegame loading complete... start playing!");
		
		StartPlaying();
	}
	
	public static void Save() {
		// Saving is refused once isIngame is false, so GoHome must call Save before StopPlaying
		// clears the save.
		if (!Game.instance.menuController.isIngame) {
			Debug.Log("cannot save game because we are no longer in the game");
			return;
		}
		
		if (Game.instance.saveGame != null) {
			Debug.LogWarning("autosaving game");
			// OnPreSave runs on the data right before it is written.
			Game.instance.saveGame.OnPreSave();
			SaveGameManager.WriteSaveGame(Game.instance.saveGame, Game.instance.currentSaveGameFile);
		}
		else {
			Debug.LogError("cannot save without savegame (probably in main menu?)");
		}
	}
	
	public static void StartPlaying()
	{
		ResetScene();
		
		Game.GetQuestHandler().gameObject.SetActive(true);
		Game.instance.menuController.ShowInGameUi();
		
		Game.GetAnimalFactory().UpdatePremiumAnimalTypes();
		// Assigns each decoration's bit flag and shows the owned ones from the save's bitmask, so
		// the save must already be set.
		DecorationManager.OnGameStarted();
		Game.GetSaveData().ApplySaveData();
		
		Game.GetDayCycle().gameObject.SetActive(true);
		Game.GetDayCycle().StartCounting();
		Utils.SetActiveRecursively(Game.GetDayCycle().endDayTrigger.gameObject, true);
		
		AtmoSoundPlayer.SetEnabled(true);
	}
	
	public static void StopPlaying() {
		AtmoSoundPlayer.SetEnabled(false);
		
		// The save is dropped before the scene reset, so nothing is saved here; callers must save
		// first.
		UnloadSaveGame();
		Game.instance.menuController.ShowMainMenu();
		ResetScene();
		Game.GetQuestHandler().gameObject.SetActive(false);
		
		DayCycle dayCycle = Game.GetDayCycle();
		dayCycle.gameObject.SetActive(false);
		Utils.SetActiveRecursively(dayCycle.endDayTrigger.gameObject, false);
		dayCycle.RemoveNpc();
	}
	
	public static void SetShelfsEnabled(bool _enabled)
	{
		GameObject shelfContainer = GameObject.Find("ShelfContainer");
		if (shelfContainer != null) {
			Collider[] colliders = shelfContainer.GetComponentsInChildren<BoxCollider>();
			for (int i = 0; i < colliders.Length; i++) {
				colliders[i].enabled = _enabled;
			}
		}
	}
	
	public static AnimalFactory GetAnimalFactory() {
		return instance.animalFactory;
	}
	
	public static DayCycle GetDayCycle() {
		return instance.dayCycle;
	}
	
	public static QuestHandler GetQuestHandler() {
		return instance.questHandler;
	}
	
	public static MenuController GetMenuController() {
		return instance.menuController;
	}
}

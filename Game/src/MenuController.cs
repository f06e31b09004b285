/*
 * Switches between the menu and in-game UI, handles the hardware back and menu keys, and routes
 * menu button clicks. Only one popup is open at a time. It is loaded from Resources by type name
 * and placed under uiPopups. Opening and closing it set the day-cycle pause, the in-game UI and
 * world text rendering from flags on the popup. The static instance is set in the constructor so
 * that static ClosePopup and other classes can reach it. Closing through OnClosePopup plays the
 * hide animations first and then calls ClosePopup.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class MenuController : MonoBehaviour {

	public FixedCamera menuCamera;

	public GameObject uiMenu;
	public GameObject uiIngame;
	public GameObject uiPopups;

	public GameObject inventory;
	
	/// <summary>
	/// The single open popup, or null; ShowPopup closes it before opening a different one.
	/// </summary>
	private Popup popup;
	private static MenuController instance;
	
	/// <summary>
	/// True from ShowInGameUi until ShowMainMenu; Game.Save and the achievement updates check it.
	/// </summary>
	public bool isIngame = false;
	
	public MusicTheme musicTheme;
	
	// facebook links
	public string facebookUrl = "fb://profile/100000000000001";
	public string facebookBrowserUrl = "http://www.facebook.com/examplepetstudio";

	public MenuController()
	{
		MenuController.instance = this;
	}
	
	protected void Start () {
		
		ShowMainMenu();
		menuCamera.Activate(FixedCameraTransition.Instant);
	}

	protected void Update() {
		
		// Each press undoes one layer, in this order: a day-end popup ends the day, then a
		// minigame, news or other popup closes, then a camera fade is skipped, a box is swiped
		// away, and lastly play returns to the menu.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			
			Debug.Log("Android back key (escape)");
			FlurryHandler.LogEvent("AndroidBackButton");
			
			// A day-end popup cannot be dismissed, so the back key ends the day instead.
			if (popup != null && popup.type == PopupType.DayEnd) {
				Debug.Log("end day by back button (we cannot go back!)");
				Game.GetDayCycle().EndDay();
				return;
			}
			// minigame is active
			else if (MinigameManager.GetActiveGame() != null) {
				Debug.Log("close minigame by back button");
				MinigameManager.StopGame();
				return;
			}
			// news are visible
			else if (NewsSystem.IsVisible()) {
				Debug.Log("closing news by back button");
				NewsSystem.ShowNews(false);
				return;
			}
			// popup is active
			else if (popup != null) {
				// In the menu, back on the main menu popup quits the app, and any other popup is
				// replaced by the main menu popup.
				if (!isIngame) {
					// we can't skip the main menu popup, correct?
					if (popup.type == PopupType.MainMenu) {
						Debug.Log("quit app by back button");
						Application.Quit();
					}
					else {
						Debug.Log("close popup in menu and open the mainmenu popup again");
						ClosePopup();
						OpenPopup(PopupType.MainMenu);
					}
				}
				else {
					Debug.Log("close popup by back button");
					ClosePopup();
				}
				return;
			}

			// fading away from a animal table (or shelf or whatever? :D)
			CameraControl cameraControl = Camera.main.GetComponent<CameraControl>();
			// Reached only when no popup, minigame or news is open.
			if (cameraControl.nextTarget != null) {
				Debug.Log("skipping camera fade by back button");
				cameraControl.SkipFade();
				return;
			}
			// swipe away from the box
			else if (SwipeButtons.DoSwipe(FingerGestures.SwipeDirection.Up)) {
				Debug.Log("swipe away from box by back button");
				return;
			}
			// go back to menu
			else if (isIngame) {
				Debug.Log("back to menu by back button");
				GoHome();
			}
		}

		// The menu key quits the app in any state.
		if (Input.GetKeyDown(KeyCode.Menu)) {
			
			FlurryHandler.LogEvent("AndroidMenuButton");
			Application.Quit();
		}
		
	}

	/// <summary>
	/// Dispatches on the clicked object's name, so renaming a scene button breaks its case; names
	/// that match no case only log a warning.
	/// </summary>
	public void OnUpdateMenu(EventInfo _info)
    {
		GameObject caller = _info.caller.gameObject;
        string callerName = caller.name;

        switch (callerName) {
            case "PlayButton":
				ShowPopup(PopupType.LoadAndSave);
                break;

			case "ShopButton":
				FlurryHandler.LogEvent("ShopButton");
				ShowPopup(PopupType.Shop);
                break;
			
			case "HomeButton":
                GoHome();
                break;

			case "NewsButton":
			case "NewsButton_FREE":
			case "NewsButton_FULL":
				FlurryHandler.LogEvent("NewsButton");
	            NewsSystem.ShowNews(true);
                break;

			// Brush and stroke start the same minigame, with true for the brush and false for the
			// stroke.
			case "BrushButton": {
				StrokeButtons.StartMinigame(true);
                break;
			}

			case "StrokeButton": {
				StrokeButtons.StartMinigame(false);
				break;
			}

			case "NpcPortrait": {
				NpcManager.StartMatching();
				break;
			}

			case "AchievementButton": {
				FlurryHandler.LogEvent("AchievementButton");
				ShowPopup(PopupType.Achievements);
				break;
			}

			case "DecoShopButton": {
				FlurryHandler.LogEvent("DecoShopButton");
				ShowPopup(PopupType.Decoration);
				break;
			}

			case "FacebookButton": {
				FlurryHandler.LogEvent("FacebookButton");
				Utils.OpenFBLink(facebookUrl, facebookBrowserUrl);
				break;
			}

            default:
                Debug.LogWarning("unknown menu button clicked");
                break;
		}
	}
	
	/// <summary>
	/// Save has to come first, because StopPlaying sets isIngame to false and unloads the save.
	/// StopPlaying already opens the main menu popup, so the last call is skipped as already
	/// present.
	/// </summary>
	private void GoHome()
    {
		Game.Save();
		Game.StopPlaying();
		ShowPopup(PopupType.MainMenu);
	}
	
	public void ShowInGameUi() {
		isIngame = true;
		
		// fade/skip possible camera fade
		CameraControl.GetInstance().SkipFade();

		menuCamera.Deactivate(FixedCameraTransition.Fade);

		Utils.SetActiveRecursively(uiMenu, false);
		Utils.SetActiveRecursively(uiIngame, true);
		ResetAnimation(inventory);
		gameObject.SetActive(true);
		
		musicTheme.FadeOut();
	}

	public void ShowMainMenu() {
		isIngame = false;
		
		// fade/skip possible camera fade
		CameraControl.GetInstance().SkipFade();

		menuCamera.Activate(FixedCameraTransition.Fade);
		Utils.SetActiveRecursively(uiMenu, true);
		Utils.SetActiveRecursively(uiIngame, false);
		ShowPopup(PopupType.MainMenu);
		
		musicTheme.FadeIn();
	}

	public Popup GetPopup() {
		return popup;
	}

	/*
	 * enable or disable text rendering for all text fields in the world (UITextField, not UITextLabel!)
	 * this can be used to "z-overlay" the in-world texts
	 */
	public static void SetWorldTextsRenderingEnabled(bool _enabled)
	{
		// only applies to all texts of world_dynamic, which are all fields actually
		GameObject worldDynamic = GameObject.Find("world_dynamic");
		// Looks up world_dynamic by name on every call and sets render on each UITextField under
		// it. OpenPopup turns them off, and ClosePopup turns them back on.
		UITextField[] textFields =  worldDynamic.GetComponentsInChildren<UITextField>();
		for (int i = 0; i < textFields.Length; i++) {
			textFields[i].render = _enabled;
		}
	}
	
	void ShowPopup(PopupType _type) {
		ShowPopup(_type, PopupBehavior.SkipIfAlreadyPresent);
	}
	
	/*
	 * show a popup. if a popup is already there, behave differently!
	 */
	public void ShowPopup(PopupType _type, PopupBehavior _behavior) {
		
		// Only a popup of the same type counts as present; a popup of another type is closed and
		// replaced whatever _behavior says.
		bool alreadyHasPopup = popup != null && popup.type == _type;
		if (!alreadyHasPopup) {
			ClosePopup();
			OpenPopup(_type);
			
			return;
		}
		
		switch (_behavior) {
		case PopupBehavior.SkipIfAlreadyPresent:
			MonoBehaviour.print("skipping popup request, popup is already active");
			// do nothing
			break;
		case PopupBehavior.ReopenIfAlreadyPresent:
			MonoBehaviour.print("reopening the popup, even though it was already present");
			ClosePopup();
			OpenPopup(_type);
			break;
		case PopupBehavior.CloseIfAlreadyPresent:
			MonoBehaviour.print("popup already there, closing it");
			ClosePopup();
			break;
		}
	}
	
	/// <summary>
	/// Does not close an existing popup itself; callers call ClosePopup first so the old popup is
	/// not left behind when this field is overwritten.
	/// </summary>
	private void OpenPopup(PopupType _type) {
		Popup popupPrefab = GetPopupPrefab(_type);
		if (popupPrefab == null) {
			Debug.LogError("popup not found: " + _type);
			return;
		}
		
		// stop dragging things
		Inventory.StopDrag();

		GameObject popupObj = (GameObject) Instantiate(popupPrefab.gameObject);
		popup = popupObj.GetComponent<Popup>();
		popup.gameObject.transform.parent = uiPopups.transform;

		PlayAnimation(popup.gameObject, true);
		
		// play sound
		if (_type != PopupType.QuestDialog) {
			SoundPlayer.Instance.Play(SoundPlayer.ESound.POPUP_OPEN);
		}
		else {
			SoundPlayer.Instance.Play(SoundPlayer.ESound.TALK_QUEST);
		}
		
		if (popup.hideIngameMenuWhenOpen) {
			Utils.SetActiveRecursively(uiIngame, false);
		}

		// SetPause is passed the popup's pauseOnOpen flag whether it is true or false.
		Game.GetDayCycle().SetPause(popup.pauseOnOpen);
		
		SetWorldTextsRenderingEnabled(false);

		// the camera might still have deltas, move the camera again and again without any movement
		CameraMove cameraMove = Camera.main.GetComponent<CameraMove>();
		if (cameraMove != null) {
			cameraMove.ResetDelta();
			cameraMove.EndDrag();
		}
	}
	
	private Popup GetPopupPrefab(PopupType _type) {
		// For example, PopupType.Shop loads popups/PopupShop.
		string popupResource = "popups/Popup" + _type.ToString();
		GameObject popupPrefab = (GameObject) Resources.Load(popupResource);
		
		if (popupPrefab != null) {
				return popupPrefab.GetComponent<Popup>();
		}
				
		Debug.LogError("popup prefab file not found: " + _type);
		return null;
	}

	/// <summary>
	/// With no popup open, it only turns world text rendering back on.
	/// </summary>
	public static void ClosePopup() {
		if (instance.popup != null) {
			print("close popup: " + instance.popup.gameObject.name);

			Game.GetDayCycle().SetPause(instance.popup.pauseOnClose);

			// Brings the in-game UI back only if this popup hid it and play is still running;
			// after ShowMainMenu it stays hidden.
			if (instance.popup.hideIngameMenuWhenOpen && instance.isIngame) {
				Utils.SetActiveRecursively(instance.uiIngame, true);
				
				// During QuestDialog the menu buttons get their "ClickHoldButton" and "OnClick" events deactivated.
				// We need to reactivate them when the (quest) popup closes and the uiIngame is active again.
				instance.uiIngame.BroadcastMessage("Update");	
			}
			
			// Unity's Destroy takes effect only at the end of the frame, so the blocking rects are
			// turned off at once to stop them catching input until then.
			instance.popup.DisableBlockingRects();
			try {
				Destroy(instance.popup.gameObject);
			}
			catch {
				Debug.LogError("error destroying popup!!!");
			}
			instance.popup = null;
		}
		SetWorldTextsRenderingEnabled(true);
	}
	
	/// <summary>
	/// If a Notify popup is already open it is reused, and only its first UITextField gets the new
	/// text.
	/// </summary>
	public void Notify(string _text) {
		ShowPopup(PopupType.Notify);
		UITextField textField = popup.gameObject.GetComponentInChildren<UITextField>();
		textField.SetText(_text);
	}
	
	/// <summary>
	/// An empty callback name leaves that button's listener as the prefab set it.
	/// </summary>
	public void Confirm(string _text, GameObject _target, string _callbackYes, string _callbackNo) {
		ShowPopup(PopupType.Confirm);
		UITextField textField = popup.gameObject.GetComponentInChildren<UITextField>();
		textField.SetText(_text);
		
		if (_callbackYes != string.Empty) {
			UIButton.SetButtonListener(popup.gameObject, "YesButton", _target, _callbackYes);	
		}
		
		if (_callbackNo != string.Empty) {
			UIButton.SetButtonListener(popup.gameObject, "NoButton", _target, _callbackNo);
		}
	}
	
	private void ResetAnimation(GameObject _obj) {
		Component[] animations = _obj.GetComponentsInChildren(typeof(UIAnimation));
		for (int i = 0; i < animations.Length; i++) {
			(animations[i] as UIAnimation).Reset();
		}
	}
	
	private void SkipUIAnimation(GameObject _obj) {
		Component[] animations = _obj.GetComponentsInChildren(typeof(UIAnimation));
		for (int i = 0; i < animations.Length; i++) {
			(animations[i] as UIAnimation).Skip();
		}
	}

	private void PlayAnimation(GameObject _obj, bool _show) {
		Component[] animations = _obj.GetComponentsInChildren(typeof(UIAnimation));
		for (int i = 0; i < animations.Length; i++) {
			UIAnimation anim = (animations[i] as UIAnimation);

			if(_show){
				anim.Show();	
			}
			else{
				anim.Hide();
			}
		}
	}
	
	/// <summary>
	/// Returns 0 when the object has no UIAnimation, so the delayed close then waits no time.
	/// </summary>
	private float GetLongestAnimationTime(GameObject _obj)
	{
		float longestAnim = 0f;
		Component[] animations = _obj.GetComponentsInChildren(typeof(UIAnimation));
		for (int i = 0; i < animations.Length; i++) {
			float animTime = (animations[i] as UIAnimation).moveTimeSeconds;
			longestAnim = Mathf.Max(longestAnim, animTime);
		}
		return longestAnim;
	}

	/// <summary>
	/// Applies pauseOnClose right away; ClosePopup applies it again after the animation.
	/// </summary>
	public void OnClosePopup(EventInfo _info) {

		Game.GetDayCycle().SetPause(instance.popup.pauseOnClose);

		StartCoroutine(OnClosePopupDelayed(_info));
	}

	// we want to play an animation when closing the popup, so let the close process be delayed for a bit of time
	private IEnumerator OnClosePopupDelayed(EventInfo _info) {
		
		// For example, with hide animations of 0.3 s and 0.5 s, the popup is destroyed after 0.5
		// s.
		float fadeTime = GetLongestAnimationTime(popup.gameObject);
		PlayAnimation(popup.gameObject, false);
		yield return new WaitForSeconds(fadeTime);
		
		ClosePopup();
		
		// the menu was there and active before the popup was shown, so show it again!
		if (uiMenu.gameObject.activeInHierarchy) {
			ShowPopup(PopupType.MainMenu);
		}
	}
}

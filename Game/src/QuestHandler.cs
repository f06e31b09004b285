using UnityEngine;

/// <summary>
/// manages the quests, starts and ends them and leads to the next quest
/// </summary>
public class QuestHandler : MonoBehaviour {
	public bool skipCurrentQuest = false; //can be used for debugging
	[HideInInspector] public QuestDialog questDialog;
	public float nextQuestDelay = -1f;
	public bool questScheduled = false;
	private float lastTime;

	private Quest[] quests;
	private int activeQuestIndex;
	private Quest activeQuest;
	private Professor prof;
	private UITextField shortQuestText;


	/// <summary>
	/// Collects every Quest child, deactivates each, then disables this handler so LateUpdate stays
	/// off until something enables it. lastTime is read here so the first countdown starts from the
	/// current day time.
	/// </summary>
	public void Awake() {
		//fill quest list with our quests (but remove them from the scene :) )
		Component[] questComponents = gameObject.GetComponentsInChildren(typeof(Quest));
		quests = new Quest[questComponents.Length];
		for(int i=0; i<quests.Length; ++i) {
			quests[i] = (Quest) questComponents[i];
			quests[i].gameObject.SetActive(false);
		}

		//disable us for gamestart!
		gameObject.SetActive(false);

		//remember
		lastTime = Game.GetDayCycle().GetTimeHours();

		//find professor and turn off arrow (only show it after the first quest has started)
		prof = (Professor) FindObjectOfType(typeof(Professor));
		// The marker stays hidden until a quest is in progress; after that, UpdateQuestMarker sets
		// it every frame.
		prof.questMarker.gameObject.SetActive(false);

		//find short quest text
		GameObject go = GameObject.Find("shortQuestText");
		shortQuestText = go.GetComponent<UITextField>();
	}

	/// <summary>
	/// starts a quest by ID
	/// </summary>
	public void SetQuestActive(int _id, QuestState _state) {
		Debug.Log("active quest: "+_id+" state:"+_state);

		//disable old quest first
		if(activeQuest != null) {
			activeQuest.gameObject.SetActive(false);
		}

		//find quest with specified ID:
		int idx = -1;
		for(int i=0; i<quests.Length; ++i) {
			if(_id == quests[i].id) {
				idx = i;
				break;
			}
		}

		// -1 means no quest has this id. Apart from deactivating the old quest, nothing changes.
		if(idx == -1) {
			Debug.LogWarning("quest id not found, was this the last quest?");
			return;
		}

		//switch to new quest
		activeQuestIndex = idx;
		activeQuest = quests[activeQuestIndex];
		activeQuest.state = _state;
		activeQuest.gameObject.SetActive(true);

		//apply start delay
		SetQuestDelay(activeQuest.startDelay);

		// The start delay is already scheduled. Short text only appears when a quest is restored
		// straight into InProgress.
		if (activeQuest.state == QuestState.InProgress)
		{
			ShowShortText(activeQuest.locaIdProgressShort);
		}
		else
		{
			ShowShortText(string.Empty);
		}
	}

	/// <summary>
	/// returns the active quest. can be used to switch screens for certain quests (but needs to be set by Quest class first)
	/// </summary>
	public Quest GetActiveQuest() {
		return activeQuest;	
	}

	/// <summary>
	/// sets when to start next quest dialog (this is independend for each quest state)
	/// </summary>
	private void SetQuestDelay(float delay) {
		nextQuestDelay = delay;
		questScheduled = true;
		lastTime = Game.GetDayCycle().GetTimeHours();
	}

	public void LateUpdate() {
		UpdateQuestMarker();

		if(activeQuest == null) {
			Debug.LogError("no quest!");
			return;
		}

		//if all quest conditions are fullfilled, mark quest as finished
		if(activeQuest.state == QuestState.InProgress && activeQuest.IsComplete()) {
			// A finished delay of 0 continues in this frame. Any other value waits for the
			// auto-continue check below.
			activeQuest.state = QuestState.Finished;

			//apply finished delay
			if(activeQuest.finishedDelay == 0f) {
				//execute immediately!
				Continue();
			}
			else {
				SetQuestDelay(activeQuest.finishedDelay);
			}
		}

		//if all delays (quest start and in between quests e.g.) went by, actually continue automatically!
		if(HasQuestDelayElapsed()) {
			//we could be here if professor was clicked before quest start delay was elapsed!
			if(activeQuest.state == QuestState.None || activeQuest.state == QuestState.Finished) {
				Debug.Log("auto continue quest event");
				Continue();
			}
		}

		//DEBUG
		if(skipCurrentQuest) {
			// The debug skip runs both action sets once, shows no dialog and activates the next
			// quest, which schedules its start delay.
			Debug.LogWarning("skipping quest: "+activeQuest);
			//this will only execute actions, not start/finish-dialog:
			activeQuest.ExecuteActions(QuestExecutionType.OnQuestStart);
			activeQuest.ExecuteActions(QuestExecutionType.OnQuestFinished);
			skipCurrentQuest = false;
			nextQuestDelay = 0f;
			activeQuest.state = QuestState.Finished;
			
			SetQuestActive(activeQuest.nextId, QuestState.None);
		}
	}

	private void UpdateQuestMarker() {
		if(activeQuest != null && activeQuest.state == QuestState.InProgress) {
			prof.questMarker.gameObject.SetActive(true);
		}
		else
		{
			prof.questMarker.gameObject.SetActive(false);
		}
	}

	private bool HasQuestDelayElapsed()
	{
		// Nothing counts down while paused (timeScale 0) or when nothing is scheduled.
		if(!questScheduled || Time.timeScale == 0f) {
			return false;
		}

		float time = Game.GetDayCycle().GetTimeHours();
		// Each call uses up the elapsed day time. Example: delay 2, lastTime 8.0, now 8.5 gives
		// 1.5 left. Calling this is not side-effect free.
		nextQuestDelay -= (time - lastTime);
		lastTime = time;

		bool delayed = nextQuestDelay <= 0f;
		if(delayed) {
			// At -1, questScheduled stays true, so every later call returns true until a Continue
			// case clears the flag.
			nextQuestDelay = -1f;
		}

		return delayed;
	}

	/// <summary>
	/// forces advancing to next dialog state or next quest itself
	/// </summary>
	public void Continue()
	{
		if(activeQuest == null) {
			Debug.LogError("no quest!");
			return;
		}

		//clear short text
		shortQuestText.SetText(string.Empty);

		//what to show this time
		switch(activeQuest.state) {
			case QuestState.None: //never started yet
				//protect: prof was clicked but delay has not yet finished (prof.cs clears following messages)
				if(!HasQuestDelayElapsed()) {
					print("skipping continue, quest is not ready! (user has clicked the professor while waiting for quest)");
					MenuController.ClosePopup();
					return;
				}

				//info message
				activeQuest.state = QuestState.Starting;
				// The state changes before the dialog and actions. questScheduled is cleared after
				// them, so any delay the start actions set is dropped.
				ShowDialog(activeQuest.locaIdStart, PopupBehavior.ReopenIfAlreadyPresent);

				//run following actions
				activeQuest.ExecuteActions(QuestExecutionType.OnQuestStart);

				//we could already be scheduled for the next quest - important to stop that!
				questScheduled = false;
				break;

			case QuestState.Starting:
				//quest is now in progress
				activeQuest.state = QuestState.InProgress;

				//professor closes message
				MenuController.ClosePopup();
				ShowShortText(activeQuest.locaIdProgressShort);

				//previous actions might have set a delay: remote it!
				questScheduled = false;
				break;

			case QuestState.InProgress:
				ShowDialog(activeQuest.locaIdProgress, PopupBehavior.CloseIfAlreadyPresent);
				ShowShortText(activeQuest.locaIdProgressShort);
				
				//if we were send to npc (sent by quest action for example) we should cancel possible scheduled quest starts here
				questScheduled = false;
				break;

			// SetQuestActive with state None schedules the next quest's startDelay. If nextId is
			// unknown, activeQuest stays the finished quest, set back to None with nothing
			// scheduled, so it is not finished again.
			case QuestState.Finished:
				//close "you did it!"
				MenuController.ClosePopup();
				//show new text
				ShowDialog(activeQuest.locaIdFinished, PopupBehavior.ReopenIfAlreadyPresent);

				//run actions
				activeQuest.ExecuteActions(QuestExecutionType.OnQuestFinished);

				//set next quest
				questScheduled = false;
				activeQuest.state = QuestState.None;
				SetQuestActive(activeQuest.nextId, QuestState.None);
				break;
		}

		// Progress is saved after every advance, but not on the early return in the None case.
		Game.Save();
	}

	private void ShowDialog(string _locaId, PopupBehavior _behavior) {
		MenuController menu = GameObject.Find("MenuController").GetComponent<MenuController>();
		menu.ShowPopup(PopupType.QuestDialog, _behavior);

		questDialog.message.SetLocalizedText(_locaId);
	}

	/// <summary>
	/// resets the timer. should not be called too often as this would block quest progress
	/// </summary>
	public void OnDayStart() {
		// OnEveryDayEnd actions run only for a quest that has started. Resetting lastTime
		// afterwards keeps the day change from being subtracted from a pending delay.
		if(activeQuest != null && activeQuest.state != QuestState.None) {
			Debug.Log("executing day start actions on quest");
			activeQuest.ExecuteActions(QuestExecutionType.OnEveryDayEnd);
		}
		else
		{
			Debug.LogWarning("active quest is null, cannot execute day start actions");
		}

		//remember
		lastTime = Game.GetDayCycle().GetTimeHours();
	}

	public void OnProfessorClicked()
	{
		// Clicking the professor before the start delay ends shows a placeholder dialog instead of
		// advancing.
		if(activeQuest != null && activeQuest.state == QuestState.None && !HasQuestDelayElapsed()) {
			ShowDialog("PROFESSOR_NO_QUEST", PopupBehavior.SkipIfAlreadyPresent);
		}
		else
		{
			Continue();
		}
	}

	private void ShowShortText(string _locaIdShort)
	{
		// A null, empty or unknown loca id clears the text.
		if(_locaIdShort != null && _locaIdShort != string.Empty && LocaManager.Exists(_locaIdShort)){
			shortQuestText.SetLocalizedText(_locaIdShort);
		}
		else
		{
			shortQuestText.SetText(string.Empty);
		}
	}
}

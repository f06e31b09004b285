/*
 * Runs the in-game clock for each workday and the daily NPC visit. Real frame time is scaled so
 * the span from dayStartTime to dayEndTime passes in dayLengthSeconds plus any bonus seconds.
 * While unpaused, Update advances the clock and ticks the NPC timer until dayEnded is set, then
 * keeps requesting the day-end popup. EndDay builds the report, resets animals, items and boxes,
 * zeroes the clock, advances the day and queues the next NPC. Awake deactivates the object and
 * pause starts true, so StartCounting must run once the game is prepared.
 */
using UnityEngine;
using System.Collections.Generic;

public class DayCycle : MonoBehaviour {

    public float timeScale = 1;
    private bool pause = true;

    public float dayLengthSeconds = 360,
        dayStartTime = 8,
        dayEndTime = 16,
        skipDayDelay=0.01f;

    public UIClock clock;
    public int day;

    public float accumulatedMs = 0;
    public bool clickedEndDay = false;
    public bool dayEnded = false;

    private float bonusDayLength;
    public BonusTime[] bonusTimes;

    public float npcStartTime = 9.5f;
    public int npcId = -1;
    public float npcSpawnDelay = 0.5f;
    public float npcTimeout;
    public float lastNpcTime;
    public bool npcActive;

    public Properties dayEndProperties;
    public EndDay endDayTrigger;
    public DayReport report;

    public void Awake() {
        //disable until game is prepared
        gameObject.SetActive(false);
    }

    public void StartCounting() {
        pause = false;
        UpdateBonusDayLength();
        clock.SetDay(day);
    }

    public void SetPause(bool _pause) {
        pause = _pause;
        // Paused frames keep Time.timeScale at 0 because Update returns early; the unpaused value
        // of 1 is replaced by the timeScale field on the next UpdateTime.
        Time.timeScale = _pause ? 0 : 1;
        Debug.Log("pause: " + pause);

        CameraMove cm = Camera.main.GetComponent<CameraMove>();
        if (cm != null) {
            cm.ResetDelta();
        }
    }

    public void Update() {
        if (pause) return;

        UpdateTime();
        clock.UpdateTime();

        if (!dayEnded) {
            UpdateNpc();
            if (npcId != -1) {
                // The NPC button is shown only after the NPC has arrived and while no minigame is
                // running.
                bool canClickNpc = MinigameManager.GetActiveGame() == null && npcActive;
                NpcManager.SetNpcButtonVisible(canClickNpc);
            }
        }

        //if day end button is clicked or time runs out
        if (dayEnded) {
            // This request repeats every frame until EndDay clears dayEnded.
            Game.GetMenuController().ShowPopup(PopupType.DayEnd, PopupBehavior.SkipIfAlreadyPresent);
        }
    }

    private void UpdateTime() {
        Time.timeScale = timeScale;

        float dayLength = dayLengthSeconds + bonusDayLength;
        float ticksPerDay = 24 * 60 * 60;
        // With the defaults (360 s, 8 to 16), 86400 / 360 = 240, then / (24 / 8) = 80, so one real
        // second is 80 game seconds and 360 s covers 28,800 s, exactly 8 hours.
        float dayMultiplier = ticksPerDay / dayLength
            / (24f / (dayEndTime - dayStartTime));

        float deltaMs = dayMultiplier * Time.deltaTime * 1000;
        accumulatedMs += deltaMs;
    }

    public float GetTimeHours() {
        // Hours elapsed since dayStartTime, not the clock hour: 3,600,000 ms gives 1.0, i.e. 9:00
        // with the defaults.
        return accumulatedMs / 1000 / 3600;
    }

    public bool IsOvertime() {
        // Time keeps accumulating past this point, so overtime stays true until EndDay resets it.
        return accumulatedMs >= (dayEndTime - dayStartTime) * 3600 * 1000;
    }

    public void EndDay() {
        MinigameManager.StopGame(); //auto-stop game
        Time.timeScale = 1;
        CameraControl.GetInstance().ResetMoveTarget();

        // Built before CleanupLevel resets the day values and before day and accumulatedMs change,
        // so it sees the finished day.
        report = new DayReport(this);
        Game.GetMenuController().ShowPopup(PopupType.DayReport, PopupBehavior.CloseIfAlreadyPresent);

        CleanupLevel();

        accumulatedMs = 0;
        Game.GetQuestHandler().OnDayStart();

        day++;
        // The bonus is recomputed before UpdateTime, so the new day's rate reflects the animals
        // currently owned.
        UpdateBonusDayLength();
        clock.SetDay(day);
        UpdateTime();
        clock.UpdateTime();
        dayEnded = false;

        // Matches the zeroed clock so the first NPC countdown in UpdateNpc measures from the day's
        // start.
        lastNpcTime = 0;
        SaveData saveData = Game.GetSaveData();
        if (saveData != null && saveData.npcsEnabled) {
            CreateNpc();
            npcActive = false;
        }
    }

    private void CleanupLevel() {
        //set to end day state
        List<Animal> animals = Game.GetAnimalFactory().animals;
        AnimalBox[] boxes = Game.GetAnimalFactory().boxes;
        for (int i = 0; i < animals.Count; i++) {
            AnimalProperties props = animals[i].props;
            props.properties.Apply(dayEndProperties);
            props.ResetDayValues();
        }
        List<Item> items = Inventory.GetItems();
        for (int i=0; i < items.Count; i++) {
            items[i].SetItemState(ItemState.ShelfItem);
        }

        for (int i = 0; i < boxes.Length; i++) {
            boxes[i].Reset();
        }
    }

    /// <summary>
    /// Each bonusTimes entry adds its seconds once if any owned animal has that type; duplicate
    /// entries add twice.
    /// </summary>
    private void UpdateBonusDayLength() {
        bonusDayLength = 0;
		for (int i=0; i<bonusTimes.Length; i++) {
			AnimalType type = bonusTimes[i].animalType;
			if (HasBonusTime(type)) {
				bonusDayLength += bonusTimes[i].additionalDayLengthSeconds;
			}
		}
    }

    private bool HasBonusTime(AnimalType _type) {
        List<Animal> animals = Game.GetAnimalFactory().animals;
        for (int i=0; i<animals.Count; i++) {
            if (_type == animals[i].props.properties.animalType) {
                MonoBehaviour.print("player has bonus time: " + _type);
                return true;
            }
        }
        return false;
    }

    //================================================================================
    //===========================   NPC HANDLING    ==================================
    //================================================================================

    private void CreateNpc() {
        SaveData saveData = Game.GetSaveData();
        if (!saveData.npcsEnabled) {
            Debug.LogWarning("npcs are not allowed by quest yet, skipping CreateNpc");
            return;
        }

        if (saveData != null && saveData.specialNpcId != -1) {
            npcId = saveData.specialNpcId;
            // A special NPC is used once, then cleared so later days fall back to random NPCs.
            saveData.specialNpcId = -1;
        } else {
            npcId = NpcManager.CreateRandomNpc();
        }
        npcTimeout = npcSpawnDelay;

        float time = GetTimeHours();
        // npcTimeout is in game hours. At the start of a day with the defaults, 0 + 0.5 < 9.5 − 8,
        // so the timeout becomes 1.5 and the NPC arrives no earlier than 9:30.
        if (time + npcTimeout < npcStartTime - dayStartTime) {
            npcTimeout = npcStartTime - dayStartTime - time;
        }
        lastNpcTime = GetTimeHours();
    }

    public void RemoveNpc() {
        npcId = -1;
        npcActive = false;
        NpcManager.SetNpcButtonVisible(false);
    }

    private void UpdateNpc() {
        // No new NPC when less than npcSpawnDelay hours remain, e.g. after 7.5 elapsed hours of an
        // 8-hour day.
        if (IsOvertime() || (npcId == -1 && GetTimeHours() + npcSpawnDelay >= dayEndTime - dayStartTime)) {
            //no npc because time left is too short or daytime too limited
            return;
        }

        //skip npc logic if npc is present
        if (npcActive || !Game.GetSaveData().npcsEnabled) {
            return;
        }

        //create NPC if needed
        if (npcId == -1 && Game.GetSaveData().npcsEnabled) {
            CreateNpc();
            return;
        }

        //decrease npc timeout with elapsed time
        float time = GetTimeHours();
        // Counts down by the game hours elapsed since the previous call.
        npcTimeout -= time - lastNpcTime;
        lastNpcTime = time;

        bool hasTimeout = npcTimeout <= 0;
        // Activation happens once per NPC; after this, the early return above skips the countdown
        // until RemoveNpc clears npcActive and npcId.
        if (hasTimeout && !npcActive) {
            npcTimeout = 0;
            npcActive = true;

            //play sound
            SoundPlayer.Instance.Play(SoundPlayer.ESound.COMPUTER_NOTIFY);
        }
    }
}

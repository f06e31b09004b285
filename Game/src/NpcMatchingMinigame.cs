/*
 * Runs the adoption step for the day's visiting NPC. Start fills the NPC panel from the NPC whose
 * id the day cycle holds. Each Update shows the animal panel for whichever animal box has camera
 * focus, or an info message when none does. On selection, DoesNpcTakeAnimal checks the wanted
 * animal types and then runs a randomized condition test. ApplyResult then writes stars, per-type
 * counters and streak achievements into the save data before calling MinigameManager.StopGame. The
 * npc field is set once in Start and read by every later step, and npcFailReason carries the
 * reason from the test to the failure message.
 */
using System;
using UnityEngine;

/**
 * Actually, this class is not a minigame, but a convenient place
 * to put the code in - putting it in the InteractionHandler is no easier and
 * using a menu is a bit strange as well because we need some sort
 * of behavior during an update-cycle...
 * */


public class NpcMatchingMinigame : MonoBehaviour {
    public UIElement panelNpc;
    public UIElement panelAnimal;
    public UITextField infoMessage;

    public UITextField npcName;
    public UITextField npcAge;
    public UITextField npcStory;
    public GUITexture npcPortrait;

    public UITextField animalName;
    public UITextField animalAge;
    public GUITexture animalPortrait;
    public UIProgressBar animalConditionBar;

    public UIButton continueButton;

    /// <summary>
    /// Width of the random band around a likelihood of 1.0; the default 0.2 gives a factor between
    /// 0.9 and 1.1 before the condition is multiplied in.
    /// </summary>
    public float matchingRandomFactor = 0.2f;
    /// <summary>
    /// Upper end of the random threshold drawn in DoesNpcTakeAnimal; the lower end is the NPC's
    /// requiredAnimalCondition.
    /// </summary>
    public float maxLikelihood = 0.95f;
    public int starsPerSuccessfulMatch = 100;

    /// <summary>
    /// Written only when DoesNpcTakeAnimal returns false, and read by GetErrorMsgLocaId on the
    /// failure path that follows that return.
    /// </summary>
    NpcMatchingFailReason npcFailReason;
    private Npc npc;

    public void Start()
    {
        // The NPC comes from the day cycle's current npcId, and the rest of this component reads
        // it without further checks.
        int npcId = Game.GetDayCycle().npcId;
        npc = NpcManager.GetNpc(npcId);

        npcName.SetLocalizedText(npc.GetNameLocaId());

        string ageText = LocaManager.GetString("PROPS_AGE_NPC");
        npcAge.SetText(ageText + ": " + npc.age);
        npcStory.SetLocalizedText(npc.GetStoryLocaId());
        npcPortrait.texture = npc.portrait;

        // Opens with only the NPC panel visible; Update takes over the animal panel and info
        // message from the first frame on.
        Utils.SetActiveRecursively(panelNpc.gameObject, true);
        Utils.SetActiveRecursively(panelAnimal.gameObject, false);
        Utils.SetActiveRecursively(infoMessage.gameObject, false);
    }

    public void Update()
    {
        // Evaluated every frame, so the panel follows the camera as the player moves between
        // animal boxes.
        Animal animal = GetFocussedAnimal();
        if (animal == null)
        {
            // With no focused animal the continue button is hidden as well, so no selection can be
            // made.
            Utils.SetActiveRecursively(animalConditionBar.gameObject, false);
            Utils.SetActiveRecursively(continueButton.gameObject, false);

            Utils.SetActiveRecursively(panelAnimal.gameObject, false);
            Utils.SetActiveRecursively(infoMessage.gameObject, true);
            return;
        }

        Utils.SetActiveRecursively(panelAnimal.gameObject, true);
        Utils.SetActiveRecursively(infoMessage.gameObject, false);

        var condition = animal.props.GetOverallAnimalCondition();
        Utils.SetActiveRecursively(animalConditionBar.gameObject, true);
        // The bar shows the same overall condition value that DoesNpcTakeAnimal multiplies into
        // the likelihood.
        animalConditionBar.fill = condition;

        Utils.SetActiveRecursively(continueButton.gameObject, true);

        string nameText = LocaManager.GetString("PROPS_NAME");
        string ageText = LocaManager.GetString("PROPS_AGE");
        string animalNameText = LocaManager.GetString(animal.props.nameLocaId);
        animalName.SetText(nameText + ": " + animalNameText);
        animalAge.SetText(ageText + ": " + animal.props.age);
        animalPortrait.texture = animal.portrait;
    }

    /// <summary>
    /// Turns the match outcome into save data changes, feedback and removal of the adopted animal;
    /// with a null animal it only ends the minigame.
    /// </summary>
    void ApplyResult(bool _matchingSuccessful, Animal _animal)
    {
        if (_animal != null)
        {
            // get current save data
            SaveData saveData = Game.GetSaveData();
            // The animal type's integer value indexes the per-type counter arrays, which
            // SaveData.ApplySaveData pads to the full type count for older saves.
            int typeIndex = (int)_animal.props.properties.animalType;

            if (_matchingSuccessful)
            {
                saveData.stars += starsPerSuccessfulMatch;
                Stars.ShowParticle();

                // hearts tracking
                saveData.npcMatchedAnimalsCount[typeIndex]++;

                // achievement tracking
                saveData.achievementData.npcMatchingStreak++;
                // The best streak is raised on every success, so it is already current when a
                // later failure resets the streak.
                int streak = saveData.achievementData.npcMatchingStreak;
                int best = saveData.achievementData.bestNpcMatchingStreak;
                if (streak > best)
                {
                    saveData.achievementData.bestNpcMatchingStreak = streak;
                }
                // An NPC whose age is at or below AchievementData.childAge also counts toward the
                // child matching achievement.
                if (npc.age <= AchievementData.childAge)
                {
                    saveData.achievementData.numSuccessfulChildMatchings++;
                }

                // show alert
                ShowSuccessPopup(_animal.portrait, npc.portrait);

                // remove animal, it's adopted
                int id = _animal.props.id;
                // The animal is removed by id only after its portrait has been handed to the
                // popup, and the NPC leaves the day cycle with it.
                Game.GetAnimalFactory().RemoveAnimal(id);
                Game.GetDayCycle().RemoveNpc();

                // play success sound
                SoundPlayer.Instance.Play(SoundPlayer.ESound.npc_matching_success);
            }
            else
            {
                // hearts tracking
                saveData.npcFailedAnimalsCount[typeIndex]++;

                // achievement tracking
                int streak = saveData.achievementData.npcMatchingStreak;
                int best = saveData.achievementData.bestNpcMatchingStreak;
                if (streak > best)
                {
                    saveData.achievementData.bestNpcMatchingStreak = streak;
                }
                // The best streak is recorded before the reset; for example, after three successes
                // a failure leaves the best at 3 or more and the streak at 0.
                saveData.achievementData.npcMatchingStreak = 0;


                // The message id depends on which check failed in DoesNpcTakeAnimal.
                string msg = LocaManager.GetString(GetErrorMsgLocaId());
                Game.GetMenuController().Notify(msg);

                // play fail sound
                SoundPlayer.Instance.Play(SoundPlayer.ESound.npc_matching_fail);
            }

            Debug.LogError("matching successful: " + _matchingSuccessful);
        }

        // we're done here
        MinigameManager.StopGame();
    }

    /// <summary>
    /// Maps the stored fail reason to a localization id; any other reason yields null.
    /// </summary>
    private string GetErrorMsgLocaId()
    {
        switch (npcFailReason)
        {
            case NpcMatchingFailReason.WrongAnimal:
                return "HINT_VERMITTLUNG_BAD_1";    // wrong animal

            case NpcMatchingFailReason.BadAnimalCondition:
                return "HINT_VERMITTLUNG_BAD_2";    // bad condition

            default:
                return null;
        }
    }

    /// <summary>
    /// Entry point for a chosen animal: runs the test and applies its result, and the result
    /// handling always ends the minigame.
    /// </summary>
    public void SelectAnimal(Animal _animal)
    {

        bool success = DoesNpcTakeAnimal(_animal);
        ApplyResult(success, _animal);
    }

    public bool DoesNpcTakeAnimal(Animal _animal)
    {
        // determine if the npc wants this animal type
        bool animalTypeValid = false;
        // Scans the NPC's whole wanted list; a single matching type is enough.
        for (int i = 0; i < npc.wantedAnimals.Length; i++)
        {
            if (npc.wantedAnimals[i] == _animal.props.properties.animalType)
            {
                animalTypeValid = true;
            }
        }
        // A wrong type fails at once, without any random draw.
        if (!animalTypeValid)
        {
            Debug.Log("the npc does not want this animal at all");
            npcFailReason = NpcMatchingFailReason.WrongAnimal;
            return false;
        }

        // determine if the condition of the animal is good enough
        float likelihood = 1.0f;
        float condition = _animal.props.GetOverallAnimalCondition();
        // The likelihood starts at 1.0, is shifted by up to half of matchingRandomFactor either
        // way, and is then scaled by the animal's condition.
        likelihood += UnityEngine.Random.Range(-matchingRandomFactor / 2.0f, matchingRandomFactor / 2.0f);
        likelihood *= condition;
        var limit = UnityEngine.Random.Range(npc.requiredAnimalCondition, maxLikelihood);
        Debug.Log("NPC matching likelihood: " + likelihood
            + " required:" + limit);
        // Example: condition 0.8 with an offset of +0.05 gives 1.05 × 0.8 = 0.84; with
        // requiredAnimalCondition 0.7 the limit is drawn between 0.7 and 0.95, so the match
        // succeeds only if the draw is below 0.84.
        bool success = (likelihood > limit);
        if (!success)
        {
            npcFailReason = NpcMatchingFailReason.BadAnimalCondition;
        }
        return success;
    }

    // get currently focussed animal
    private Animal GetFocussedAnimal()
    {
        // Returns the animal of the first box that has camera focus, or null when no box has
        // focus.
        AnimalBox[] boxes = Game.GetAnimalFactory().boxes;
        for (int i = 0; i < boxes.Length; i++)
        {
            if (boxes[i].HasCameraFocus())
            {
                return boxes[i].GetAnimal();
            }
        }

        return null;
    }

    /// <summary>
    /// Besides ending the minigame, this removes the NPC from the day cycle, so the visitor is
    /// gone.
    /// </summary>
    public void OnIgnore(EventInfo _info)
    {
        MinigameManager.StopGame();
        Game.GetDayCycle().RemoveNpc();
    }

    /// <summary>
    /// Only ends the minigame; the NPC stays in the day cycle.
    /// </summary>
    public void OnMatchLater(EventInfo _info)
    {
        MinigameManager.StopGame();
    }

    /// <summary>
    /// Looks up the focused animal again at click time, and does nothing if the camera is on no
    /// box.
    /// </summary>
    public void OnSelectAnimal(EventInfo _info)
    {
        Animal animal = GetFocussedAnimal();
        if (animal != null)
        {
            SelectAnimal(animal);
        }
    }

    private void ShowSuccessPopup(Texture2D _animalPortrait, Texture2D _npcPortrait)
    {
        // open popup
        MenuController menuController = Game.GetMenuController();
        // ReopenIfAlreadyPresent is passed, and the popup that GetPopup returns afterwards is the
        // one whose portraits get set.
        menuController.ShowPopup(PopupType.NpcMatchSuccess, PopupBehavior.ReopenIfAlreadyPresent);

        // setup textures
        Popup popup = menuController.GetPopup();
        HelperSetPortrait(popup.transform, "portraitNpc", _npcPortrait);
        HelperSetPortrait(popup.transform, "portraitAnimal", _animalPortrait);
    }

    /// <summary>
    /// The popup must contain children with the given names that carry a UITexture component, or
    /// the lookups fail.
    /// </summary>
    private static void HelperSetPortrait(Transform _parent, string _name,
        Texture2D _texture)
    {
        Transform child = _parent.FindChild(_name);
        UITexture uiTex = child.GetComponent<UITexture>();
        uiTex.texture = _texture;
    }
}

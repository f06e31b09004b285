/*
 * Runs the inspection quiz: an animal's illness picks a case with a description and three answer
 * choices, and the player's pick shows a correct or wrong popup. Setup fills the property panel,
 * shows the inspection button only for an animal that is ill and has not been checked, and may
 * pause the day cycle. Finishing sets the animal as checked and moves its health to
 * Properties.healthChecked, while closing only sets the checked flag; either way the minigame
 * stops, and OnDestroy lifts the pause.
 */
using UnityEngine;

[System.Serializable]
public class InspectionCase {
    public AnimalIllness illness;
    public string locaIdDescription;
    public string locaIdChoice1;
    public string locaIdChoice2;
    public string locaIdChoice3;
    /// <summary>
    /// This is 1-based and compared with 1, 2 or 3 from OnButtonChoice.
    /// </summary>
    public int correctAnswer = 1;
}

public class InspectionMinigame : MonoBehaviour {
    public InspectionCase[] inspectionCases;

    private Animal animal;
    public AnimalPropertiesPanel propsPanel;
    public UIElement inspectionPanel;
    public UIButton inspectionButton;

    public UIElement popupWrong;
    public UIElement popupCorrect;

    public bool pauseGame;

    public UITextField textDescription;
    public UITextField text1;
    public UITextField text2;
    public UITextField text3;
    
    private InspectionCase currentCase;

    /// <summary>
    /// Both popups and the quiz panel start hidden; only the property panel shows at first.
    /// </summary>
    public void Awake() {
        Utils.SetActiveRecursively(inspectionPanel.gameObject, false);
        Utils.SetActiveRecursively(popupWrong.gameObject, false);
        Utils.SetActiveRecursively(popupCorrect.gameObject, false);
    }

    /// <summary>
    /// The inspection button stays visible only when health is 0 or below and the illness is
    /// neither Healed nor Nothing; a health of 1 or more hides it.
    /// </summary>
    public void Setup(Animal _animal) {
        animal = _animal;
        propsPanel.Setup(_animal);

        AnimalIllness illness = animal.props.illness;
        int health = animal.props.properties.health;

        if (health > 0 || illness == AnimalIllness.Healed || illness == AnimalIllness.Nothing) {
            Utils.SetActiveRecursively(inspectionButton.gameObject, false);
        }

        // The day cycle stays paused only if pauseGame is true; OnDestroy always unpauses it.
        Game.GetDayCycle().SetPause(pauseGame);
    }

    /// <summary>
    /// Swaps the property panel for the quiz panel and hides the start button, so the quiz cannot
    /// be started twice.
    /// </summary>
    public void OnStartInspection(EventInfo _info) {
        print ("start inspection");
        Utils.SetActiveRecursively(propsPanel.gameObject, false);
        Utils.SetActiveRecursively(inspectionPanel.gameObject, true);
        Utils.SetActiveRecursively(inspectionButton.gameObject, false);

        // With no case for this illness the minigame stops at once, and currentCase stays null.
        currentCase = GetCase(animal.props.illness);
        if (currentCase != null) {
            textDescription.SetLocalizedText(currentCase.locaIdDescription);
            text1.SetLocalizedText(currentCase.locaIdChoice1);
            text2.SetLocalizedText(currentCase.locaIdChoice2);
            text3.SetLocalizedText(currentCase.locaIdChoice3);
        } else {
            Debug.LogError("skipping inspection");
            MinigameManager.StopGame();
        }
    }

    /// <summary>
    /// A linear search that returns the first case whose illness matches, so for a duplicate
    /// illness the earlier entry wins.
    /// </summary>
    private InspectionCase GetCase(AnimalIllness _illness) {
        for (int i = 0; i < inspectionCases.Length; i++) {
            if (_illness == inspectionCases[i].illness) {
                return (inspectionCases[i]);
            }
        }
        Debug.LogError("no suitable inspection case found for this illness");
        return null;
    }

    /// <summary>
    /// The choice is taken from the clicked object's name, so the buttons must be named exactly
    /// "button1" to "button3".
    /// </summary>
    public void OnButtonChoice(EventInfo _info) {
        string name = _info.caller.name;
        switch (name) {
        case "button1":
            HandleChoice(1);
            break;
        case "button2":
            HandleChoice(2);
            break;
        case "button3":
            HandleChoice(3);
            break;
        default:
            Debug.LogError("button has invalid name");
            break;
        }
    }

    /// <summary>
    /// Every correct pick adds one to the healed-animals counter, so retrying until correct counts
    /// as well.
    /// </summary>
    private void HandleChoice(int answerId) {
        bool correctAnswer = (answerId == currentCase.correctAnswer);
        ShowPopup(correctAnswer);
        SoundPlayer.Instance.Play(correctAnswer ? SoundPlayer.ESound.InspectionOk : SoundPlayer.ESound.InspectionBad);

        if (correctAnswer) {
            Game.GetSaveData().achievementData.numHealedAnimals++;
        }
    }

    /// <summary>
    /// Health is set to healthChecked (5), which the property panel shows as illness in progress.
    /// </summary>
    private void EndInspection() {
        animal.props.checkedToday = true;
        animal.props.properties.health = Properties.healthChecked;
        MinigameManager.StopGame();
    }

    /// <summary>
    /// Marks the animal as checked but leaves its health as it was.
    /// </summary>
    private void OnClose(EventInfo _info) {
        MinigameManager.StopGame();
        animal.props.checkedToday = true;
    }

    public void OnDestroy() {
        Game.GetDayCycle().SetPause(false);
    }

    public void OnFinish(EventInfo _info) {
        EndInspection();
    }

    /// <summary>
    /// Only the wrong popup is hidden here; the player answers again in the same case.
    /// </summary>
    public void OnRetry(EventInfo _info) {
        Utils.SetActiveRecursively(inspectionPanel.gameObject, true);
        Utils.SetActiveRecursively(popupWrong.gameObject, false);
    }

    /// <summary>
    /// Exactly one of the two popups is shown, and the quiz panel is hidden behind it.
    /// </summary>
    private void ShowPopup(bool _correctAnswer) {
        Utils.SetActiveRecursively(popupCorrect.gameObject, _correctAnswer);
        Utils.SetActiveRecursively(popupWrong.gameObject, !_correctAnswer);
        Utils.SetActiveRecursively(inspectionPanel.gameObject, false);
    }
}

/*
 * Starts the inspection minigame when the board attached under an animal box is clicked. On Awake
 * it links itself with the parent AnimalBox; a click asks for top focus, and once focus is granted
 * it releases it right away and starts the game for the box's animal.
 */
using UnityEngine;

public class InspectionBoard : MonoBehaviour, IFocusHandler {

    private AnimalBox box;

    public void Awake() {
        if (transform.parent != null) {
            box = transform.parent.gameObject.GetComponent<AnimalBox>();
            box.board = this;
        }
    }

    public void OnUserClick() {
        FocusManager.RequestFocus(this, FocusPriority.Highest);
    }
    
    /// <summary>
    /// Focus is given back before the minigame starts; an empty box only logs a warning.
    /// </summary>
    public void OnGetFocus() {
        FocusManager.ReleaseFocus(this);
        Animal animal = box.GetAnimal();
        if (animal == null) {
            Debug.LogWarning("no animal in this box, cannot start inspection game");
            return;
        }
        MinigameManager.StartGame(MinigameType.Inspection, animal);
    }
}

/*
 * Fills an animal's info panel from its properties: progress bars, portrait, localized type, name
 * and age labels, and an illness line chosen by the current health value. The panel is shifted off
 * screen while it is set up and moved back by a coroutine at the end of the frame, so its first
 * layout pass is never seen. Setup has to be called with an animal before any of this happens.
 */
using UnityEngine;
using System.Collections;

public class AnimalPropertiesPanel : MonoBehaviour {
    private Animal animal;

    public UIButton inspectionButton;
    public GUITexture portrait;
    public UITextField animalTypeText;
    public UITextField nameText;
    public UITextField ageText;
    public UITextField illnessText;
    public UIProgressBar progressBarWeight;
    public UIProgressBar progressBarFurcare;
    public UIProgressBar progressBarActivity;
    public UIProgressBar progressBarAttitude;
    public UIProgressBar progressBarHealth;

    private bool inited;

    /// <summary>
    /// Every display value comes from _animal.props; the inspection button is shown only when the
    /// savegame allows inspections.
    /// </summary>
    public void Setup(Animal _animal) {
        animal = _animal;

        Utils.SetActiveRecursively(inspectionButton.gameObject, Game.GetSaveData().inspectionAllowed);
        Properties props = animal.props.properties;

        // Properties.maxValue is read into a float, so each fill is a 0..1 ratio; for example,
        // weight 7 with maxValue 10 gives a fill of 0.7.
        float mv = Properties.maxValue;
        progressBarWeight.fill =    props.weight / mv;
        progressBarFurcare.fill =   props.furcare / mv;
        progressBarActivity.fill =  props.activity / mv;
        progressBarAttitude.fill =  props.attitude / mv;
        progressBarHealth.fill =    props.health / mv;
        
        // With no portrait, whatever texture the GUITexture already holds stays on screen.
        if (animal.portrait != null) {
            portrait.texture = animal.portrait;
        }

        string name = LocaManager.GetString(animal.props.nameLocaId);
        string age = animal.props.age.ToString();        
        AnimalType animalType = animal.props.properties.animalType;
        // The localization key for the type is the enum name in upper case, so AnimalType.Dog
        // looks up "DOG".
        string type = LocaManager.GetString(animalType.ToString().ToUpper());
        string typeText = LocaManager.GetString("PROPS_TYPE");
        string nameText = LocaManager.GetString("PROPS_NAME");
        string ageText = LocaManager.GetString("PROPS_AGE");
        this.animalTypeText.SetText(typeText + ": " + type);
        this.nameText.SetText(nameText + ": " + name);
        this.ageText.SetText(ageText + ": " + age);
        // small animals have no furcare bar
        if (animal.props.isSmallAnimal) {
            Utils.SetActiveRecursively(progressBarFurcare.gameObject, false);
        }

        string headerIllness = LocaManager.GetString("PROPS_ILLNESS");
        string illnessName = LocaManager.GetString("ILLNESS_" + animal.props.illness.ToString());
        int health = animal.props.properties.health;
        // With maxValue 10, health 0 or 1 reads "not checked", health 10 reads "healed", and
        // anything from 2 to 9 shows the illness name plus the progress message; after an
        // inspection, health 5 falls into that last case.
        if (health <= 1) {
            illnessText.SetLocalizedText("PROPS_ILLNESS_NOT_CHECKED");
        } else if (health == Properties.maxValue) {
            illnessText.SetText(headerIllness + ": " + LocaManager.GetString("ILLNESS_Healed"));
        } else {
            string illnessMsg = LocaManager.GetString("PROPS_ILLNESS_PROGRESS");
            illnessText.SetText(headerIllness + ": " + illnessName + "\n" + illnessMsg);
        }

        // hide the ui panel for the first frame, while its positions are not yet calculated
        UIElement uiElement = GetComponent<UIElement>();
        // The same UIElement is moved back in SetVisibleDelayed, so the shift must happen before
        // the coroutine starts or the panel ends up 10000 units to the left.
        uiElement.position.x += 10000; // move ui panel out of screen for a frame
        StartCoroutine(SetVisibleDelayed());
    }

    /// <summary>
    /// Waits until the end of the current frame, then undoes the +10000 x offset applied in Setup.
    /// </summary>
    public IEnumerator SetVisibleDelayed() {
        yield return new WaitForEndOfFrame();
        UIElement uiel = GetComponent<UIElement>();
        uiel.position.x -= 10000;
    }
}

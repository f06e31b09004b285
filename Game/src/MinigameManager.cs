using UnityEngine;

/// <summary>
/// Static front end for running one minigame at a time. The last instance constructed supplies the
/// prefab list, and the running game is held in a static field.
/// </summary>
public class MinigameManager : MonoBehaviour
{
    public MinigamePrefab[] prefabs;

    private static MinigameManager instance;
    private static GameObject activeGame;

    public MinigameManager()
    {
        // Set in the constructor rather than Awake, so FindPrefab relies on this component having
        // been created before StartGame is first called.
        instance = this;
    }

    /// <summary>
    /// Which arguments matter depends on the type: PlayOutdoor uses item and area, Stroke uses
    /// animal and item, and Inspection uses only the animal. The rest may be null.
    /// </summary>
    public static void StartGame(MinigameType _type, Animal _animal, Item _item = null,
        OutdoorArea _area = null)
    {
        // we can only run one game at a time
        if (activeGame != null)
        {
            Debug.LogWarning("cannot start minigame, there is already a game active");
            return;
        }

        // first find a prefab of type
        var prefab = FindPrefab(_type);
        if (prefab == null)
        {
            Debug.LogError("no prefab for this minigame found! check the list in the minigame manager");
            return;
        }

        // create the minigame
        activeGame = (GameObject)Object.Instantiate(prefab);
        activeGame.name = "Minigame_" + _type;
        Inventory.StopDrag();
        Debug.Log("starting minigame: " + activeGame.name);

        // call setup in minigame, passing the arguments
        switch (_type)
        {
            // The prefab must carry the component this case looks up. Otherwise GetComponent
            // returns null and the Setup call throws.
            case MinigameType.PlayOutdoor:
                activeGame.GetComponent<DogPlayMinigame>().Setup(_item, _area);
                break;
            case MinigameType.Stroke:
                activeGame.GetComponent<StrokeMinigame>().Setup(_animal, _item);
                break;
            case MinigameType.Inspection:
                activeGame.GetComponent<InspectionMinigame>().Setup(_animal);
                break;
            case MinigameType.NpcMatching:
                // Npc matching is a normal menu item
                break;
        }

        // deactivate rendering of the ui and the world texts
        MenuController menuController = Game.GetMenuController();
        // The ingame UI and world texts stay hidden until StopGame turns them back on.
        Utils.SetActiveRecursively(menuController.uiIngame, false);
        MenuController.SetWorldTextsRenderingEnabled(false);
    }

    public static void StopGame()
    {
        // destroy old minigame
        if (activeGame != null)
        {
            Object.Destroy(activeGame);
            activeGame = null;

            // activate ui
            MenuController menuController = Game.GetMenuController();
            Utils.SetActiveRecursively(menuController.uiIngame, true);
            // Forces one UI refresh right away so the reactivated widgets show current values.
            menuController.uiIngame.BroadcastMessage("Update");

            // save progress after each minigame
            Game.Save();
        }

        // activate WorldTexts
        MenuController.SetWorldTextsRenderingEnabled(true);
        
    }

    // search for the prefab of the given type in the
    // list of prefabs and return it
    private static GameObject FindPrefab(MinigameType _type)
    {
        // The first entry with a matching type wins, so any duplicates later in the list are never
        // used.
        for (var i = 0; i < instance.prefabs.Length; i++)
        {
            if (_type != instance.prefabs[i].type) continue;

            return instance.prefabs[i].prefab;
        }

        return null;
    }

    public static GameObject GetActiveGame()
    {
        return activeGame;
    }
}

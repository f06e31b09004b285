/*
 * Hides both cheat button groups, including their children, when the scene starts.
 */
using UnityEngine;

public class CheatButtonsSwitch : MonoBehaviour {
    #pragma warning disable 0649
	public GameObject cheatButtonItems;
	public GameObject cheatButtonAnimals;
    #pragma warning restore 0649
	
	public void Start()
	{
		Utils.SetActiveRecursively(cheatButtonItems, false);
		Utils.SetActiveRecursively(cheatButtonAnimals, false);
	}
}

using UnityEngine;

/// <summary>
/// On a store product: the premium animal type it unlocks.
/// </summary>
public class AnimalTypeConnection : MonoBehaviour {
	public AnimalType animalType;
}

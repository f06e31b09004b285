/*
 * Pairs a minigame type with the prefab used for it.
 */
using UnityEngine;

[System.Serializable]
public class MinigamePrefab {
    public MinigameType type;
    public GameObject prefab;
}

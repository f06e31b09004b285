using UnityEngine;

/// <summary>
///     a position marker used for the animals position in outdoor play sequence
/// </summary>
public class StartPos : MonoBehaviour
{
    private void Awake()
    {
        // The marker must be a direct child of an AnimalBox; the cast and the assignment below
        // fail on any other parent.
        var box = (AnimalBox) transform.parent.GetComponent(typeof (AnimalBox));
        box.startPos = transform;
        // Hidden once registered, since only its transform is needed for placement.
        gameObject.SetActive(false);
    }
}

using UnityEngine;

/**
 * This class makes the checking for when to show stroke and brush
 * button active.
 * When the camera has a pose target, the minigame is startable:
 * So the behavior is to activeate the stroke boxes when in update
 * the camera is said to be at the pose target.
 * */
[RequireComponent(typeof(AnimalBox))]
public class StrokeStartTracker : MonoBehaviour {

    private AnimalBox box;
    private bool cameraAtBox = false;

    public void Awake()
    {
        box = GetComponent<AnimalBox>();
    }

    // Update is called once per frame
    public void Update()
    {
        // we need a box and the camera to be at pose target
        if (!cameraAtBox || box.GetAnimal() == null)
        {
            return;
        }
        // no stroking, if a minigame is active
        if (MinigameManager.GetActiveGame() != null)
        {
            return;
        }

        // check if we're at the target type
        TargetFollower f = box.GetAnimal().GetFollower();
        // Assumes the follower's target is an AnimalTarget. Any other type makes the cast yield
        // null and the type check throw.
        AnimalTarget target = (f.target as AnimalTarget);
        if (target.type == AnimalTargetType.Pose)
        {
            StrokeButtons.activeThisFrame = true;
        }
    }

    public void OnIsTarget()
    {
        cameraAtBox = true;
    }

    public void OnTargetLost()
    {
        cameraAtBox = false;
    }
}

/*
 * Runs a ball game in which a dropped play item becomes a physical ball and the animal nearest to
 * it chases it. Each frame the nearest animal in the outdoor area is made to follow the ball, and
 * switching to another animal clears the previous follower's target. Once the follower reaches the
 * ball and asks for a new target, the item is used on that animal, the day's play flag and an
 * achievement counter are set, and the minigame stops. Start disables the inventory, shelves and
 * animal colliders, and OnDestroy turns them back on and sends the animal back to its box's
 * outdoor target.
 */
using UnityEngine;

public class DogPlayMinigame : MonoBehaviour {

    public AnimalTarget ball;
    public CameraTarget cameraTargetDog;
    public CameraTarget cameraTargetCat;
    public CameraTarget cameraTargetFoal;

    private Item item;
    private OutdoorArea area;
    private Animal closestAnimal;
    private TargetFollower follower;

    /// <summary>
    /// item and area must be set before Unity calls Start, since Start and Update use both of them.
    /// </summary>
    public void Setup(Item _item, OutdoorArea _area) {
        item = _item;
        area = _area;
    }

    /// <summary>
    /// Copies the item's look onto the ball, then moves the item out of the world; SetItemState can
    /// turn this into a shelf item when the inventory is full.
    /// </summary>
    public void Start () {
        ChangeCamera();
        CopyModel(item, ball);
        item.SetItemState(ItemState.InventoryItem);
        Inventory.SetActive(false);
        Game.GetAnimalFactory().SetBoxCollidersEnabled(false);
        Game.SetShelfsEnabled(false);
    }

    // Update is called once per frame
    public void Update () {
        // The camera target is applied again every frame while the day cycle is active.
        if (Game.GetDayCycle().gameObject.activeInHierarchy) {
            ChangeCamera();
        }

        // The nearest animal is looked up again every frame, so the follower can change while the
        // ball rolls.
        Animal animal = area.FindClosestAnimal(ball.transform.position);

        if (animal == null) {
            Debug.LogWarning("no animal found for playing...");
            return;
        }
        follower = animal.GetFollower();

        // The item is applied only when the tracked animal has arrived at the ball and then asks
        // for a new target; arriving alone just freezes the ball.
        if (animal == closestAnimal) {
            if (follower.IsAtTarget() && follower.target == ball) {
                SetBallEnabled(false);
                if (follower.NeedsNewTarget()) {
                    closestAnimal.UseItem(item); // item was applied
                    closestAnimal.props.hasPlayedToday = true;
                    MinigameManager.StopGame();
                    Game.GetSaveData().achievementData.numPlayedBallGame++;
                }
            }

        } else {
            // The old animal's target is cleared so it stops chasing before the new one takes
            // over.
            if (closestAnimal != null) {
                closestAnimal.GetFollower().target = null;
            }
            closestAnimal = animal;
            SetBallEnabled(true);
            follower = animal.GetFollower();
            follower.target = ball;
            // The ball's AnimalTarget takes the chasing animal's run speed.
            follower.target.moveSpeed = closestAnimal.props.runSpeed;
        }
    }

    /// <summary>
    /// Unsupported types log an error and fall back to the dog camera target, because camTarget is
    /// set to it before the switch.
    /// </summary>
    private void ChangeCamera() {
        AnimalType at = item.template.properties.animalType;
        CameraTarget camTarget = cameraTargetDog;
        switch (at) {
        case AnimalType.Dog:
            camTarget = cameraTargetDog;
            break;
        case AnimalType.Cat:
            camTarget = cameraTargetCat;
            break;
        case AnimalType.Foal:
            camTarget = cameraTargetFoal;
            break;
        default:
            Debug.LogError("unsupported animal type for play minigame");
            break;
        }
        CameraControl.GetInstance().SetTarget(camTarget.gameObject);
    }

    private void ResetCamera() {
        if (Camera.main == null) {
            return;
        }

        CameraControl cont = Camera.main.GetComponent<CameraControl>();
        if (cont != null) {
            cont.Overview();
            cont.UseTempTargetNow();
        }
    }

    /// <summary>
    /// Colliders and shelves are always re-enabled; the inventory and camera are restored only
    /// while a day cycle is active.
    /// </summary>
    public void OnDestroy() {
        Game.GetAnimalFactory().SetBoxCollidersEnabled(true);
        Game.SetShelfsEnabled(true);
        DayCycle dayCycle = Game.GetDayCycle();
        if (dayCycle != null && dayCycle.gameObject.activeInHierarchy) { // hack to fix problem that this is always called even in day end
            Inventory.SetActive(true);
            ResetCamera();
        }
        ball.GetComponent<FingerForce>().ReleaseFocus();
        Destroy(ball);
        ball = null;
        // follower is non-null only after Update has found an animal, and that same frame sets
        // closestAnimal as well.
        if (follower != null) {
            AnimalBox box = closestAnimal.GetBox();
            AnimalTarget target = box.GetTargetByType(AnimalTargetType.Outdoor);
            follower.target = target;
        }
    }

    /// <summary>
    /// Shares the item's mesh and material with the ball and places the ball at the item's stored
    /// world position.
    /// </summary>
    private void CopyModel(Item _item, AnimalTarget _target) {
        GameObject itemModel = _item.GetModel();
        Mesh ballMesh = itemModel.GetComponent<MeshFilter>().mesh;
        _target.GetComponent<MeshFilter>().mesh = ballMesh;
        MeshRenderer itemRenderer = itemModel.GetComponent<MeshRenderer>();
        MeshRenderer ballRenderer = _target.GetComponent<MeshRenderer>();
        ballRenderer.material = itemRenderer.material;
        _target.transform.position = _item.GetWorldSpacePos();
    }

    /// <summary>
    /// An enabled ball has an active BoxCollider and a non-kinematic Rigidbody, so physics moves
    /// it; disabling it freezes it in place.
    /// </summary>
    private void SetBallEnabled(bool _enabled) {
        Collider c = ball.GetComponentInChildren<BoxCollider>();
        if (c != null) {
            c.enabled = _enabled;
        }
        Rigidbody rb = ball.GetComponent<Rigidbody>();
        rb.isKinematic = !_enabled;
    }
}

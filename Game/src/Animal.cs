/*
 * Drives an animal placed in a box by choosing where its TargetFollower heads next. SetBox parents
 * the animal under its box, moves it to the box's start position and picks a first target. After
 * that, Update asks the box for a new target whenever the follower reports it needs one. The box
 * decides which target is allowed, and the animal only stores that choice on the follower. Awake
 * has to run before SetBox or Update, because both read the follower it caches.
 */
using UnityEngine;


[RequireComponent(typeof(AnimationQueue))]
public class Animal : MonoBehaviour {
	
	public AnimalProperties props;
	public Texture2D portrait;
	
	private TargetFollower follower;
	private AnimalBox box;
	
	public void Awake()
	{
		follower = this.gameObject.GetComponent<TargetFollower>();
	}
	
	public void Update()
	{
		// set new target if old target was reached
		if (follower.NeedsNewTarget())
		{
			if (follower.DEBUG)
				Debug.Log("animal needs new target (animal)");
			SetRandomTarget();
		}
		// If the door has shut while the door target is still set, the follower is sent back to
		// its previous target instead of through the doorway.
		if (box.IsAnimialRunningThroughClosingDoor())
		{
			follower.target = follower.lastTarget;
		}
	}
	
	public AnimalBox GetBox()
	{
		return box;
	}
	
	public void SetBox(AnimalBox _box)
	{
		box = _box;
		this.transform.parent = box.gameObject.transform;
		this.transform.position = box.GetStartPos();
		
		SetRandomTarget();
		
		// Colliders stay off in boxes the camera is not on. AnimalBox.OnIsTarget turns them back
		// on.
		if (! box.HasCameraFocus())
			SetColliderEnabled(false);
	}
	
	private void SetRandomTarget()
	{
		if (box == null) return;
		
		AnimalTarget newTarget = box.GetNewTarget((AnimalTarget)follower.target);
		
		// set a new target of the same type if the animal did not move
		if (follower.target == newTarget && newTarget.type == AnimalTargetType.Outdoor)
			newTarget.MoveInBox();
		
		follower.target = newTarget;
	}
	
	public void UseItem(Item _item)
	{
		props.properties.Apply(_item.template.properties);
		
		print("new animal properties: " + props.properties);
		
		if (_item.template.targetType == AnimalTargetType.SpecialFood)
		{
			props.gotSpecialFoodToday = true;
		}
	}
	
	public void GoToBoxCenter()
	{
		AnimalTarget oldTarget = (AnimalTarget)follower.target;
		follower.target = box.GetNewTarget(oldTarget);
		AnimationQueue animQueue = GetComponent<AnimationQueue>();
		animQueue.SkipAnimation();
	}
	
	public void SetToTarget(AnimalTarget _target)
	{
		follower.target = _target;
		// The animal jumps straight onto the target and the follower is then reset, so
		// AnimalBox.Reset places it on the pose spot without walking.
		follower.TeleportNow();
		follower.Reset();
	}
	
	public TargetFollower GetFollower()
	{
		return follower;
	}
	
	public void SetColliderEnabled(bool _enabled)
	{
		Collider collider = this.gameObject.GetComponentInChildren<BoxCollider>();
		collider.enabled = _enabled;
	}
}

/*
 * Handles items dropped onto an animal and taps on it, and moves the animal by overwriting its
 * follower target. Ordinary items are passed on to the box. Special food is checked here: it must
 * match the animal's type, and the animal must be standing at its pose or special food target.
 * Only then is the animal sent to the special food target and the item's properties applied. Taps
 * go through FocusManager, and once focus is granted the handler releases it at once and pushes
 * the animal to the touched target.
 */
using UnityEngine;

public class AnimalDropHandler : MonoBehaviour, 
	IFocusHandler 
{
	private Animal animal;
	
	public void Awake()
	{
		animal = this.GetComponent<Animal>();
	}
	
	public void OnItemDropped(Item _item)
	{
		// The item returns to the inventory state first, whichever branch follows.
		_item.SetItemState(ItemState.InventoryItem);
		
		if (_item.template.targetType != AnimalTargetType.SpecialFood)
		{
			animal.GetBox().OnItemDropped(_item);
		}
		else
		{
			AnimalType anType = _item.template.properties.animalType;
			AnimalType curType = animal.props.properties.animalType;
			if (anType != curType)
			{
				print("item dropped on animal is not for this animal type");
				SoundPlayer.Instance.Play(SoundPlayer.ESound.Feeding_fail);
				return;
			}
			
			AnimalTarget curTarget = (AnimalTarget)animal.GetFollower().target;
			bool poseOrSpecialFood = curTarget != null && 
				(curTarget.type == AnimalTargetType.Pose || curTarget.type == AnimalTargetType.SpecialFood);
			if (! poseOrSpecialFood || ! animal.GetFollower().IsAtTarget())
			{
				print("leckerli can only be used when the animal is on the pose target");
				return;
			}
			
			print("setting leckerli target");
			
			PushAnimalToTarget(AnimalTargetType.SpecialFood);
			
			animal.UseItem(_item);
		}
	}
	
	private void PushAnimalToTarget(AnimalTargetType _targetType)
	{
		AnimalBox box = animal.GetBox();
		
		AnimalTarget newTarget = box.GetTargetByType(_targetType);
		
		animal.GetFollower().target = newTarget;
		// Skips the current queued animation together with the target switch, as
		// Animal.GoToBoxCenter also does.
		animal.GetComponent<AnimationQueue>().SkipAnimation();
	}
	
	public void OnUserClick()
	{
		Debug.Log("clicked animal");
		AnimalTarget currentTarget = (AnimalTarget)animal.GetFollower().target;
		if (currentTarget == null || currentTarget.type != AnimalTargetType.Pose)
		{
			Debug.LogWarning("touching the animal is only allowed on pose target");
			return;
		}
		
		// This only requests focus. The push happens in OnGetFocus once FocusManager grants it.
		FocusManager.RequestFocus(this, FocusPriority.Normal);
	}

	public void OnGetFocus()
	{
		Debug.Log("animal touched");
		FocusManager.ReleaseFocus(this);
		PushAnimalToTarget(AnimalTargetType.Touched);
	}
}

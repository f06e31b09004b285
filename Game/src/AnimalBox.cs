/*
 * Manages one enclosure: its animal, the movement targets registered through AddTarget, an
 * optional door, and the name label and inspection board. GetNewTarget is the rule set the animal
 * calls whenever it needs somewhere to go. It weighs camera focus, the door state and whether the
 * current and proposed targets count as inside or outside, so that crossing sides is routed
 * through the door target. Camera events drive the rest: OnIsTarget enables the animal's collider
 * and sends it toward the pose target, and OnTargetLost disables the collider and saves. SetAnimal
 * fills the box, Clear empties it, and both end in Reset.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class AnimalBox : MonoBehaviour 
{
	public AnimalType type;
	public OutdoorArea outdoorArea;
	
	[HideInInspector] public UITextField nameText;
	[HideInInspector] public Transform startPos;
	[HideInInspector] public InspectionBoard board;

	private Animal animal;
	/// <summary>
	/// Filled by AddTarget. GetTargetByType returns the first entry of a type, so if a type is
	/// registered twice, only the earlier target is ever found by type.
	/// </summary>
	private List<AnimalTarget> targets = new List<AnimalTarget>();
	private Door door;
	
	public Camera strokeCamera;

	public void Awake()
	{
		door = this.GetComponentInChildren<Door>();
		
		if (outdoorArea != null)
			outdoorArea.AddBox(this);
	}

	public void SetAnimal(Animal _animal)
	{
		animal = _animal;
		
		// Every target takes this animal's walk or run speed, so the speeds follow whichever
		// animal last moved in.
		SetTargetMoveSpeeds();
		
		nameText.SetLocalizedText(animal.props.nameLocaId);
		
		// Reset needs the animal already assigned, because it puts an occupied box's animal onto
		// the pose target.
		Reset();
		
		Utils.SetActiveRecursively(board.gameObject, true);
	}
	
	public Animal GetAnimal()
	{
		return animal;
	}
	
	public void Clear()
	{
		if (animal != null)
		{
			Destroy(animal.gameObject);
			animal = null;
			nameText.SetText(String.Empty);
		}
		
		Utils.SetActiveRecursively(board.gameObject, false);
		Reset();
	}
	
	public void Reset()
	{
		for (int i = 0; i < targets.Count; i++)
		{
			AnimalTarget target = targets[i];
			target.Reset();
		}
		
		// The door always ends closed. If it was already closed, SkipAni is called; if it was
		// open, SkipAni is not called.
		if (door != null)
		{
			bool skip = door.GetOpen();
			door.SetOpen(false);
			if (!skip)
				door.SkipAni();
		}
		
		if (! IsFree())
		{
			AnimalTarget poseTarget = GetTargetByType(AnimalTargetType.Pose);
			animal.SetToTarget(poseTarget);
		}
	}
	
	public Vector3 GetStartPos()
	{
		if (startPos == null)
		{
			Debug.Log("warning: startpos is not set, using animalbox transform for start position");
			return this.gameObject.transform.position;
		}
		return startPos.position;
	}
	
	public bool IsFree()
	{
		return animal == null;
	}
	
	private AnimalTarget GetRandomTarget()
	{
		// Random.Range with int arguments excludes the upper bound, so n runs from 0 to Count-1.
		// The list must not be empty here.
		int n = UnityEngine.Random.Range(0, targets.Count);
		return targets[n];
	}
	
	/// <summary>
	/// Example: the animal is on a target that counts as inside, the door is open and the box has
	/// no camera focus. The open door proposes the outdoor target. Because that crosses from inside
	/// to outside, the result is replaced by the door target, and the animal walks to the door
	/// first.
	/// </summary>
	public AnimalTarget GetNewTarget(AnimalTarget _currentTarget)
	{
		if (animal != null && animal.GetFollower() != null && animal.GetFollower().DEBUG)
			Debug.Log("GetNewTarget: current/old target is: " + _currentTarget);
		
		if (_currentTarget != null && _currentTarget.type == AnimalTargetType.SpecialFood)
		{
			Debug.Log("breakpoint here...");
		}
		
		AnimalTarget result = null;
		bool doorOpen = (door == null) ? false : door.GetOpen();
		
		// A missing current target is treated as the pose target.
		if (_currentTarget == null)
			_currentTarget = GetTargetByType(AnimalTargetType.Pose);
		
		// if we are on the door we may not leave it until
		// the animal just went through the door 
		if (_currentTarget.type == AnimalTargetType.Door 
		 && ! animal.GetFollower().IsAtTarget())
		{
			Debug.Log("cannot change target if target is door");
			return _currentTarget;
		}
		
		// no target update if the animal is outside and the door is closed
		if (! doorOpen && _currentTarget.type == AnimalTargetType.Outdoor)
		{
			// keep outdoor target
			return GetTargetByType(AnimalTargetType.Outdoor);
		}
				
		// pick a random target
		if (HasCameraFocus())
		{
			result = GetTargetByType(AnimalTargetType.Pose);
		}
		else if (doorOpen)
		{
			result = GetTargetByType(AnimalTargetType.Outdoor);
		}
		else
		{
			result = GetRandomTarget();
		}
			
		// Special food and stroke brush targets are not picked here. A draw of either one falls
		// back to the pose target.
		if (result.type == AnimalTargetType.SpecialFood
		 || result.type == AnimalTargetType.StrokeBrush)
		{
			result = GetTargetByType(AnimalTargetType.Pose);
		}
		
		// When a move would cross sides, an open door turns it into the door target. A shut door
		// keeps the animal on its own side: outdoor from outside, pose from inside.
		if (IsAccessingDoorFromOutside(_currentTarget, result))
		{
			if (doorOpen)
			{
				result = GetTargetByType(AnimalTargetType.Door);
			}
			else
			{
				result = GetTargetByType(AnimalTargetType.Outdoor);
			}
		}
		if (IsAccessingDoorFromInside(_currentTarget, result))
		{
			if (doorOpen)
			{
				result = GetTargetByType(AnimalTargetType.Door);
			}
			else
			{
				result = GetTargetByType(AnimalTargetType.Pose);
			}
		}
		
		return result;
	}
	
	public bool IsAnimialRunningThroughClosingDoor()
	{
		if (animal == null || door == null)
			return false;
		
		TargetFollower mainTarget = animal.GetFollower();
		AnimalTarget doorTarget = GetTargetByType(AnimalTargetType.Door);
		
		// True only while the follower still aims at the door target and the door is no longer
		// open. Animal.Update then restores the previous target.
		bool result = ! door.GetOpen() && mainTarget.target == doorTarget;
		if (result)
		{
			Debug.LogWarning("animal is about to run through a closing door");
		}
		
		return result;
	}
	
	public void AddTarget(AnimalTarget _target)
	{
		targets.Add(_target);
	}
	
	public AnimalTarget GetTargetByType(AnimalTargetType _type)
	{
		for (int i = 0; i < targets.Count; i++)
		{
			if (targets[i].type == _type)
			{
				return targets[i];
			}
		}
		// Logs and returns null when no target of this type is registered. OnItemDropped checks
		// for that null.
		Debug.LogError("no target found: " + _type + " (box type:" + type + ")");
		
		return null;
	}
	
	private bool IsAccessingDoorFromOutside(AnimalTarget _currentTarget, AnimalTarget _result)
	{
		return _currentTarget.IsOutside() && (_result.IsInside() || _result.IsDoor());
	}
	
	private bool IsAccessingDoorFromInside(AnimalTarget _currentTarget, AnimalTarget _result)
	{
		return _currentTarget.IsInside() && (_result.IsOutside() || _result.IsDoor());
	}
	
	public bool HasCameraFocus()
	{
		CameraTarget curTarget = CameraControl.GetInstance().currentTarget;
		CameraTarget nextTarget = CameraControl.GetInstance().nextTarget;
		
		// The box counts as focused when the camera is on it or moving to it, or when either
		// camera target uses this box's stroke camera.
		bool isCurrentTarget = this.gameObject == curTarget.gameObject;
		bool isNextTarget = nextTarget != null && this.gameObject == nextTarget.gameObject;
		
		bool usesStrokeCamera = (strokeCamera == curTarget.targetCamera) 
			|| (nextTarget != null && strokeCamera == nextTarget.targetCamera);
		// Without this check, a box with no stroke camera would match any camera target whose
		// targetCamera is also null.
		usesStrokeCamera = usesStrokeCamera && strokeCamera != null;
		
		return isCurrentTarget || isNextTarget || usesStrokeCamera;
	}
	
	public void SetCollidersEnabled(bool _enabled)
	{
		Collider[] cols = this.gameObject.GetComponentsInChildren<BoxCollider>();
		for (int i = 0; i < cols.Length; i++)
		{
			cols[i].enabled = _enabled;
		}
	}
	
	private void SetTargetMoveSpeeds()
	{
		for (int i = 0; i < targets.Count; i++)
		{
			AnimalTarget curTarget = targets[i];
			
			if (curTarget.runInsteadOfWalk)
			{
				curTarget.moveSpeed = animal.props.runSpeed;
			}
			else
			{
				curTarget.moveSpeed = animal.props.walkSpeed;
			}
		}
	}
	
	public List<AnimalTarget> GetTargets()
	{
		return targets;
	}
	
	public void OnItemDropped(Item _item)
	{
		if (! HasCameraFocus())
		{
			Debug.LogWarning("cannot drop item in box which does not have the camera focus");
			// An item that cannot be used here is put back into the inventory state.
			_item.SetItemState(ItemState.InventoryItem);
			return;
		}
		
		AnimalTarget feedingTarget = GetTargetByType(_item.template.targetType);
		if (feedingTarget == null)
		{
			Debug.LogError("there is no suitable target in this box: " + _item.template.targetType);
			_item.SetItemState(ItemState.InventoryItem);
			SoundPlayer.Instance.Play(SoundPlayer.ESound.Feeding_fail);
		}
		else
		{
			// The matching target handles the item itself.
			feedingTarget.OnItemDroppedOnBox(_item);
		}
	}
	
	public void OnIsTarget()
	{
		if (animal != null)
		{
			// An AudioSource with linear rolloff between 5 and 10 units is added while the box is
			// watched. OnTargetLost destroys it again through animal.audio.
			AudioSource aSource = animal.gameObject.AddComponent<AudioSource>();
			aSource.rolloffMode = AudioRolloffMode.Linear;
			aSource.minDistance = 5.0f;
			aSource.maxDistance = 10.0f;
			animal.GoToBoxCenter();
			animal.SetColliderEnabled(true);
		}
	}
	
	public void OnTargetLost()
	{
		if (animal != null)
		{
			animal.SetColliderEnabled(false);
			if (animal.audio != null)
				Destroy(animal.audio);
		}
		// Saves every time the camera leaves this box, whether or not it holds an animal.
		Game.Save();
	}
}

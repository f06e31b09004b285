/*
 * Shows the up swipe button only while the camera has settled on a target that has a
 * SwipeBehaviorZoomTo and is not fading. A press on the button starts the same zoom swipe as a
 * gesture. Update recomputes visibility only when the settled target changes.
 */
using UnityEngine;

public class SwipeButtons : MonoBehaviour
{
	public UIButton up;

	private CameraTarget target;
	
	protected void Awake()
	{
		SetButtonsActive(false);
	}
	
	protected void OnEnable()
	{
		target = null;
	}
	
	protected void Update()
	{
		CameraControl camCtrl = Camera.main.GetComponent<CameraControl>();
		if (camCtrl.currentTarget == null || ! camCtrl.IsAtTarget(camCtrl.currentTarget))
		{
			SetButtonsActive(false);
			return;
		}
		
		// Visibility is recomputed only when the settled target differs from the last one handled.
		// OnEnable clears it to force a new check.
		if (target == camCtrl.currentTarget) return;
	
	
		target = camCtrl.currentTarget;
		SwipeBehaviorZoomTo swipe = target.gameObject.GetComponent<SwipeBehaviorZoomTo>();
		
		bool buttonsActive = swipe != null && ! camCtrl.IsFading();
		SetButtonsActive(buttonsActive);
	}
	
	public void OnSwipe(EventInfo _info)
	{
		UIButton btn = _info.caller.gameObject.GetComponent<UIButton>();
		if (btn == up)
		{
			DoSwipe(FingerGestures.SwipeDirection.Up);
		}
	}
	
	/// <summary>
	/// Returns false, and starts no swipe, when the camera is not at its target or the target has
	/// no zoom behaviour.
	/// </summary>
	public static bool DoSwipe(FingerGestures.SwipeDirection _direction)
	{
		CameraControl camCtrl = Camera.main.GetComponent<CameraControl>();
		if (camCtrl.currentTarget != null && camCtrl.IsAtTarget(camCtrl.currentTarget))
		{
			SwipeBehaviorZoomTo swipe = camCtrl.currentTarget.gameObject.GetComponent<SwipeBehaviorZoomTo>();
			if (swipe != null)
			{
				swipe.direction = _direction;
				swipe.OnGetFocus();
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Children are switched as requested, but the root object is re-activated so this component
	/// keeps receiving Update.
	/// </summary>
	private void SetButtonsActive(bool _active)
	{
		Utils.SetActiveRecursively(this.gameObject, _active);
		this.gameObject.SetActive(true);	
	}
}

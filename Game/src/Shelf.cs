/*
 * Shifts the shelf's box collider by offset while the camera targets the shelf, and shifts it back
 * when the target is lost, saving at that point.
 */
using UnityEngine;

public class Shelf : MonoBehaviour 
{
	public Vector3 offset = new Vector3(0.0f, 0.0f, 1.0f);
	
	private bool colliderMoved = false;

	public void OnTargetLost()
	{
		MoveCollider(false);
		
		Game.Save();
	}

	public void OnIsTarget()
	{
		MoveCollider(true);
	}

	private void MoveCollider(bool _enabled)
	{
		// The flag makes repeated calls with the same value do nothing, so the offset is added
		// once and removed only after it was added.
		if (colliderMoved == _enabled) return;
		colliderMoved = _enabled;
				
		Collider collider = (Collider)this.gameObject.GetComponentInChildren(typeof(BoxCollider));
		if (collider != null)
		{	
			Vector3 lPos = collider.gameObject.transform.localPosition;
			if  (_enabled)
			{
				lPos.x += offset.x;
				lPos.y += offset.y;
				lPos.z += offset.z;
			}	
			else
			{
				lPos.x -= offset.x;
				lPos.y -= offset.y;
				lPos.z -= offset.z;
			}
			collider.gameObject.transform.localPosition = lPos;
		}
	}
}

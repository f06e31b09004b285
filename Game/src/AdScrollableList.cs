/*
 * Keeps a vertical list of instantiated rows under the content element. Each row is parented to
 * content and placed rowHeight below the one before, so with the default 60 the third row sits at
 * y -120. ClearList destroys every row and restarts the stacking at 0. ResetScrolling puts content
 * back at the position Awake recorded.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of rows below content, one under the other, that may start with the news banner.
/// </summary>
public class AdScrollableList : MonoBehaviour {

	public UIElement content;
	public GameObject newsBanner;
	public float rowHeight = 60f;

	private readonly List<GameObject> rows = new List<GameObject>();
	private Vector2 contentStart;

	public void Awake() {
		contentStart = content.position;
	}

	protected void ClearList() {
		foreach (GameObject row in rows) {
			Destroy(row);
		}
		rows.Clear();
	}

	protected void ResetScrolling() {
		content.position = contentStart;
	}

	protected void AddNewsBanner() {
		AddRow((GameObject) Instantiate(newsBanner));
	}

	protected MonoBehaviour AddElement(MonoBehaviour _prefab) {
		MonoBehaviour element = (MonoBehaviour) Instantiate(_prefab);
		AddRow(element.gameObject);
		return element;
	}

	private void AddRow(GameObject _row) {
		_row.transform.parent = content.transform;
		_row.GetComponent<UIElement>().position = new Vector2(0, -rowHeight * rows.Count);
		rows.Add(_row);
	}

	protected virtual void OnDestroy() {
		ClearList();
	}
}

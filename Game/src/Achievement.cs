using UnityEngine;

/// <summary>
/// A goal of the game: Init names its texts, IsFulfilled tells whether it is reached, and reaching
/// it pays reward stars once.
/// </summary>
public abstract class Achievement : MonoBehaviour {

	public string nameLocaId;
	public string descriptionLocaId;
	public int reward = 50;

	public abstract void Init();

	public abstract bool IsFulfilled();

	public abstract string GetDescription();
}

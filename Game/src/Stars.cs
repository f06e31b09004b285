/*
 * Shows the saved star count every frame and owns one shared star particle effect that other code
 * triggers through ShowParticle.
 */
using UnityEngine;

public class Stars : MonoBehaviour 
{
	public UITextField starsText;
	/// <summary>
	/// Static so ShowParticle works without an instance. Awake fills it by searching the scene by
	/// name.
	/// </summary>
	public static ParticleSystem particle;
	
	public void Awake()
	{
		GameObject obj = GameObject.Find("particle_star_xpGain");
		
		if (obj != null)
		{
			particle = obj.GetComponent<ParticleSystem>();
			particle.gameObject.SetActive(false);
		}
	}
	
	public void OnDisable()
	{
		if (particle != null)
			particle.gameObject.SetActive(false);
	}
	
	public void Update()
	{
		// Hides the particle object again once its emitted particles have died.
		if (particle != null && ! particle.IsAlive())
			particle.gameObject.SetActive(false);
		
		if (Game.GetSaveData() != null)
		{
			int amount = Game.GetSaveData().stars;
			starsText.SetText(amount.ToString());
		}
	}
	
	public static void ShowParticle()
	{
		if (particle == null)
		{
			Debug.LogError("no stars particle");
			return;
		}
		particle.gameObject.SetActive(true);
		particle.Emit(1);
	}
}

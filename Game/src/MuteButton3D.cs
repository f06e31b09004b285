/*
 * Toggles a sound and its on/off graphics, and keeps only one button of this type on at a time. A
 * click requests focus. When focus is granted, every other MuteButton3D found in the scene is
 * switched off and this one flips its state. Enabling or disabling the component resets it to off.
 */
using UnityEngine;

public class MuteButton3D : MonoBehaviour, IFocusHandler
{
	public GameObject gfxSoundOn;
	public GameObject gfxSoundOff;
	public AudioSource sound;
	
	private bool soundOn;
	
	public void OnEnable()
	{
		SetEnabled(false);
	}
	
	public void OnDisable()
	{
		SetEnabled(false);
		// SetEnabled(false) shows the off graphic, and this line hides it too, so a disabled
		// button shows neither graphic.
		if (gfxSoundOff != null)
			Utils.SetActiveRecursively(gfxSoundOff.gameObject, false);	
	}
	
	public void OnUserClick()
	{
		FocusManager.RequestFocus(this, FocusPriority.Normal);
	}

	public void OnGetFocus()
	{
		FocusManager.ReleaseFocus(this);
		DisalbeAllOthers();
		SetEnabled(! soundOn);
		SoundPlayer.Instance.Play(SoundPlayer.ESound.Button_click);
	}
	
	public void SetEnabled(bool _enabled)
	{
		soundOn = _enabled;
		if (_enabled && sound != null)
			sound.Play();
		else if (sound != null)
			sound.Stop();
		
		if (gfxSoundOn != null)
			Utils.SetActiveRecursively(gfxSoundOn.gameObject, _enabled);
		
		if (gfxSoundOff != null)
			Utils.SetActiveRecursively(gfxSoundOff.gameObject, ! _enabled);		
	}

	private void DisalbeAllOthers()
	{
		MuteButton3D[] others = (MuteButton3D[])MuteButton3D.FindObjectsOfType(typeof(MuteButton3D));
		foreach (MuteButton3D button in others)
		{
			if (button == this) continue;
			button.SetEnabled(false);
		}
	}
}

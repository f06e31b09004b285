using UnityEngine;

/// <summary>
///     popup dialog shown at the end of each day
/// </summary>
public class DayEndPopup : MonoBehaviour
{
    public AudioClip music;

    public void Awake()
    {
        if (music != null)
        {
            // Played at the main camera, so a scene without a camera tagged main fails here.
            AudioSource.PlayClipAtPoint(music, Camera.main.transform.position);
        }
    }

    public void OnContinue(EventInfo _info)
    {
        Game.GetDayCycle().EndDay();
    }
}

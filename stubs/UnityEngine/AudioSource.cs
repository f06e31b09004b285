// Stand-in for Unity's AudioSource: holds its values; a played sound prints one line.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Stays true until Stop; Unity clears it when the clip ends.
            isPlaying = true;
            Debug.Log("sound: " + (clip != null ? clip.name : name));
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("sound: " + clip.name + " at " + position);
        }
    }
}

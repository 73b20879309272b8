using UnityEngine;

/// <summary>
/// Plays the sound effects, by clip or by clip name. Kept across scene loads; plays nothing while
/// the sound is disabled.
/// </summary>
public class SoundEffectsManager : MonoBehaviour
{
    public static SoundEffectsManager instance { get; private set; }

    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip[] clips;

    private bool soundEnabled = true;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // Plays the clip with the given name.
    public void Play(string clipName)
    {
        Play(System.Array.Find(clips, c => c.name == clipName));
    }

    public void Play(AudioClip clip)
    {
        if (soundEnabled)
            audioSource.PlayOneShot(clip);
    }

    public void SetEnabled(bool b)
    {
        soundEnabled = b;
    }
}

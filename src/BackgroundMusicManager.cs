using UnityEngine;

/// <summary>
/// Plays the background music. Kept across scene loads; its sound state is the one the menu shows.
/// </summary>
public class BackgroundMusicManager : MonoBehaviour
{
    public static BackgroundMusicManager instance { get; private set; }

    [SerializeField]
    private AudioSource musicSource;

    private bool soundEnabled = true;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        musicSource.Play();
    }

    public bool IsSoundEnabled()
    {
        return soundEnabled;
    }

    // Stops the music when disabled, and plays it again when enabled.
    public void SetEnabled(bool b)
    {
        soundEnabled = b;
        if (b)
            musicSource.Play();
        else
            musicSource.Stop();
    }
}

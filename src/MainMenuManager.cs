/*
 * Main menu actions: loading the Gameplay scene, switching sound for music and effects together,
 * and cycling the language. The sound label follows the music manager's state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    [SerializeField]
    private LanguageHandler soundLangHandler;

    // Called when the script is first enabled.
    private void Awake()
    {
        CheckSound();
    }

    public void Play()
    {
        SceneManager.LoadScene("Gameplay");
    }

    public void ToggleSound()
    {
        // Both managers get the value read from the music manager, so they stay in step.
        bool sound = !BackgroundMusicManager.instance.IsSoundEnabled();
        BackgroundMusicManager.instance.SetEnabled(sound);
        SoundEffectsManager.instance.SetEnabled(sound);
        CheckSound();
    }

    // Toggles the next language.
    public void NextLanguage()
    {
        // Wraps around; with three languages, index 2 goes to (2 + 1) % 3 = 0.
        LanguageManager.SetLanguage((LanguageManager.LANGUAGE)(((int)LanguageManager.currentLanguage + 1) % LanguageManager.GetLanguageCount()));
    }

    // Checks if the player enabled the audio.
    private void CheckSound()
    {
        if (BackgroundMusicManager.instance.IsSoundEnabled())
            soundLangHandler.SetId("sound_on");
        else
            soundLangHandler.SetId("sound_off");
    }
}

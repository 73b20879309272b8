/*
 * Drives the gameplay screen panels. It shows or hides the pause panel, and on a win, loss or draw
 * it opens the end panel, sets its text by id and plays a clip, with loss and draw sharing one
 * clip. Restart and GoToMenu ask AdMobManager for an interstitial before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameplayInterfaceManager : MonoBehaviour
{

    [SerializeField]
    private LanguageHandler endGameText;

    [SerializeField]
    private GameObject pauseParent;
    [SerializeField]
    private GameObject endGameParent;

    [SerializeField]
    private AudioClip winClip;
    [SerializeField]
    private AudioClip loseDrawClip;

    public void Pause()
    {
        pauseParent.SetActive(true);
    }

    public void Resume()
    {
        pauseParent.SetActive(false);
    }

    public void Restart()
    {
        // Each request counts as a game over in AdMobManager, whose count and timer decide whether
        // an ad actually shows.
        AdMobManager.Instance.ShowInterstitial();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void GoToMenu()
    {
        AdMobManager.Instance.ShowInterstitial();
        Application.LoadLevel("Main Menu");
    }

    public void OnWin()
    {
        endGameParent.SetActive(true);
        endGameText.SetId("win");
        SoundEffectsManager.instance.Play(winClip);
    }

    public void OnLose()
    {
        endGameParent.SetActive(true);
        endGameText.SetId("lose");
        SoundEffectsManager.instance.Play(loseDrawClip);
    }

    public void OnDraw()
    {
        endGameParent.SetActive(true);
        endGameText.SetId("draw");
        SoundEffectsManager.instance.Play(loseDrawClip);
    }

}

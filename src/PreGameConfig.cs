using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreGameConfig : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Load());
    }

    //Level to load 
    IEnumerator Load()
    {
        // Lets the first frame finish before switching.
        yield return new WaitForEndOfFrame();
        // Build settings order decides which scene index 1 is.
        SceneManager.LoadScene(1);
    }

}

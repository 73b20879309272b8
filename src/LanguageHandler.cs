using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the text of its id, in the current language, on the Text beside it.
/// </summary>
public class LanguageHandler : MonoBehaviour
{
    private string id;

    public void SetId(string _id)
    {
        id = _id;
        Refresh();
    }

    // Shows the id's text in the current language.
    public void Refresh()
    {
        GetComponent<Text>().text = LanguageManager.GetText(id);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The current language and the text of each id in every language. A change refreshes every
/// LanguageHandler on screen.
/// </summary>
public static class LanguageManager
{
    public enum LANGUAGE { ENGLISH, SPANISH }

    public static LANGUAGE currentLanguage { get; private set; }

    // The texts of each id, in LANGUAGE order.
    private static readonly Dictionary<string, string[]> texts = new Dictionary<string, string[]>
    {
        { "sound_on", new[] { "Sound: ON", "Sonido: SÍ" } },
        { "sound_off", new[] { "Sound: OFF", "Sonido: NO" } },
        { "win", new[] { "You win!", "¡Has ganado!" } },
        { "lose", new[] { "You lose!", "¡Has perdido!" } },
        { "draw", new[] { "Draw!", "¡Empate!" } },
    };

    public static void SetLanguage(LANGUAGE language)
    {
        currentLanguage = language;
        foreach (LanguageHandler handler in Object.FindObjectsOfType<LanguageHandler>())
        {
            handler.Refresh();
        }
    }

    public static int GetLanguageCount()
    {
        return System.Enum.GetValues(typeof(LANGUAGE)).Length;
    }

    // Returns the text of the id in the current language.
    public static string GetText(string id)
    {
        return texts[id][(int)currentLanguage];
    }
}

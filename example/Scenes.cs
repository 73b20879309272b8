// The host's part of Unity: builds the game's three scenes in code as the scene files would (art is
// blank placeholders with names only), wires the serialized fields, runs frames, turns typed
// commands into button presses, and pictures the screen as text (the renderer stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    static readonly string[] suits = { "clubs", "diamonds", "hearts", "spades" };
    /// <summary>
    /// Set each time Gameplay is built; in other scenes their objects are destroyed or were never
    /// made, so the implicit bool test in Picture skips the table lines.
    /// </summary>
    static CardHolder table;
    static CardPile stock;

    // Registers the scenes and loads the boot scene.
    public static void Boot()
    {
        // The list order is the scene index (Boot 0, Main Menu 1, Gameplay 2). Engine.Start loads
        // index 0, and a load by name looks the index up here. Clearing first lets Boot run again
        // without duplicate entries.
        Engine.scenes.Clear();
        Engine.scenes.Add(("Boot", BootScene));
        Engine.scenes.Add(("Main Menu", MainMenu));
        Engine.scenes.Add(("Gameplay", Gameplay));
        ScreenCapture.picture = Picture;
        // These sound and ad records are static and survive an Engine restart, so they are emptied
        // here and Run reports only this session.
        AudioSource.played.Clear();
        GoogleMobileAds.Api.Ad.shown.Clear();
        Engine.Start();
    }

    static void BootScene()
    {
        // The scene is built while Engine.building is true, so no component here wakes until Load
        // has built the whole scene; managers that call DontDestroyOnLoad in Awake then survive
        // later loads.
        Obj("PreGameConfig").AddComponent<PreGameConfig>();
        Obj("AdMobManager").AddComponent<AdMobManager>();
        GameObject effects = Obj("SoundEffectsManager");
        // The names must match SoundEffectsManager's serialized fields. Its Play(string) looks
        // clips up by name, so "Card" and "CardFan" are the only names it can find.
        Add<SoundEffectsManager>(effects, "audioSource", effects.AddComponent<AudioSource>(), "clips", new[] { Clip("Card"), Clip("CardFan") });
        GameObject music = Obj("BackgroundMusicManager");
        AudioSource musicSource = music.AddComponent<AudioSource>();
        musicSource.clip = Clip("Music");
        musicSource.loop = true;
        Add<BackgroundMusicManager>(music, "musicSource", musicSource);
    }

    static void MainMenu()
    {
        Input();
        GameObject label = Obj("SoundLabel");
        label.AddComponent<Text>();
        // The LanguageHandler's Refresh writes into the Text added just before on the same object.
        Add<MainMenuManager>(Obj("MainMenuManager"), "soundLangHandler", label.AddComponent<LanguageHandler>());
    }

    static void Gameplay()
    {
        GameObject camera = Obj("Main Camera");
        // At the screen centre, with an orthographic size of half the screen height, the camera
        // sees 720 world units on a 720-pixel screen, so world positions match screen pixels.
        camera.transform.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, -10);
        camera.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
        Input();

        // The Card prefab: the button on the card, the image and rank label on the part that moves.
        GameObject card = Obj("Card");
        Button button = card.AddComponent<Button>();
        // Until something makes this button interactable, Command refuses to press the card and
        // Picture gives it no star.
        button.interactable = false;
        GameObject move = Obj("Move", card.transform);
        Add<Card>(card, "transformUI", card.transform, "image", move.AddComponent<Image>(), "button", button,
            "rankText", Obj("Rank", move.transform).AddComponent<Text>(), "moveParent", move.transform);
        // Out of the roots, the template and its children miss Load's wake, every frame's messages
        // and every search, so it never runs or shows in Picture.
        Engine.Prefab(card);

        GameObject opponent = Obj("Opponent");
        // Its hand is built with showContentOnAdd off, and its pile sits 120 units below the
        // opponent.
        Add<Opponent>(opponent, "_cardHolder", Add<OponentCardHolder>(Obj("Hand", opponent.transform), "showContentOnAdd", false),
            "_cardPile", Pile("Pile", opponent.transform, new Vector3(0, -120)));
        Engine.Prefab(opponent);

        GameObject row = Placed("Opponents", 0.5f, 0.8f);
        table = Placed("Table", 0.5f, 0.5f).AddComponent<CardHolder>();
        stock = Pile("Stock", Placed("StockPlace", 0.1f, 0.5f).transform, new Vector3(0, 0));
        // Pile has already added the CardPile, so this flag is set afterwards through reflection.
        Set(stock, "showContentOnAdd", false);
        GameObject playerObject = Placed("Player", 0.5f, 0.2f);
        Player player = Add<Player>(playerObject, "_cardHolder", Obj("Hand", playerObject.transform).AddComponent<PlayerCardHolder>(),
            "_cardPile", Pile("Pile", playerObject.transform, new Vector3(400, 0)));

        GameObject pause = Obj("PausePanel");
        pause.AddComponent<Text>().text = "Paused";
        // Live skips inactive objects, so this panel's text stays out of Picture until the panel
        // is activated.
        pause.SetActive(false);
        GameObject end = Obj("EndPanel");
        end.AddComponent<Text>();
        end.SetActive(false);
        GameplayInterfaceManager ui = Add<GameplayInterfaceManager>(Obj("GameplayInterfaceManager"), "endGameText", end.AddComponent<LanguageHandler>(),
            "pauseParent", pause, "endGameParent", end, "winClip", Clip("Win"), "loseDrawClip", Clip("LoseDraw"));

        GameplayManager manager = Add<GameplayManager>(Obj("GameplayManager"), "tableCards", table, "remainingCards", stock, "player", player, "interfaceManager", ui);
        // The prefab references point at the templates that were taken out of the roots, not at
        // scene objects.
        Add<CardsGenerator>(Obj("CardsGenerator"), "cardPrefab", card.GetComponent<Card>(), "backSprites", Sprites("back", "blue", "red"),
            "frontSpritesRed", Sprites("red", suits), "frontSpritesBlue", Sprites("blue", suits), "oponentPrefab", opponent.GetComponent<Opponent>(),
            "opponentsHolder", row.transform, "remainingCardsHolder", stock, "playerCardsHolder", player.cardHolder, "tableCardsHolder", table,
            "gameplayManager", manager);
        Obj("Screenshot").AddComponent<Screenshot>();
    }

    static void Input()
    {
        GameObject input = Obj("EventSystem");
        input.AddComponent<EventSystem>();
        input.AddComponent<StandaloneInputModule>();
    }

    static GameObject Obj(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // A null parent is false, so a root object stays in Engine.roots. With a parent,
        // SetParent(…, false) moves the object into the parent's children and keeps localPosition
        // as its offset.
        if (parent) go.transform.SetParent(parent, false);
        return go;
    }

    // An object that PositionByPercent places at the given screen fractions.
    static GameObject Placed(string name, float x, float y)
    {
        GameObject go = Obj(name);
        Add<PositionByPercent>(go, "x", x, "y", y);
        return go;
    }

    static CardPile Pile(string name, Transform parent, Vector3 at)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = at;
        // The count starts at "0", and Picture and Shown print it for the pile. Naming its object
        // "Count" keeps it out of Picture's loose texts.
        Text count = Obj("Count", go.transform).AddComponent<Text>();
        count.text = "0";
        return Add<CardPile>(go, "piledAmount", count);
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static Sprite[] Sprites(string deck, params string[] names) =>
        names.Select(n => new Sprite { name = deck == "back" ? "back_" + n : n + "_" + deck }).ToArray();

    // Adds a component and sets its fields, given as name, value pairs.
    public static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        // Example: Add<PositionByPercent>(go, "x", 0.5f, "y", 0.8f) sets x, then y. Each value
        // must fit its field's type, or FieldInfo.SetValue throws.
        for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    public static void Set(object o, string field, object value) => Field(o, field).SetValue(o, value);

    public static object Get(object o, string field) => Field(o, field).GetValue(o);

    static FieldInfo Field(object o, string name)
    {
        // GetField does not return private fields declared on a base type, so the search climbs
        // from the runtime type through each base class until one declares the name.
        for (Type t = o.GetType(); ; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return f;
        }
    }

    public static bool Pressable(Card c)
    {
        var b = (Button)Get(c, "button");
        return b.interactable && b.enabled;
    }

    // Does what a touch on the named button would; returns a short answer when it can't be done.
    public static string Command(string command)
    {
        // Only "wait" is split into words. Every other command is compared whole, so "wait" takes
        // exactly one number.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Each lookup is null outside its own scene. In Boot, with no menu, interface or
        // EventSystem, every command except wait is unknown.
        var menu = Object.FindObjectOfType<MainMenuManager>();
        var ui = Object.FindObjectOfType<GameplayInterfaceManager>();
        var input = Object.FindObjectOfType<EventSystem>();
        // Checked before the pause test, so time can still pass while input is paused.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
        {
            // The picture this Run returns is dropped. Because Run empties the sound and ad
            // records, what played during the wait is missing from the next report.
            Run(seconds);
            return null;
        }
        if (input && !input.enabled) return "input is paused";
        if (menu && command == "play") menu.Play();
        else if (menu && command == "sound") menu.ToggleSound();
        else if (menu && command == "language") menu.NextLanguage();
        else if (ui && command == "pause") ui.Pause();
        else if (ui && command == "resume") ui.Resume();
        else if (ui && command == "restart") ui.Restart();
        else if (ui && command == "menu") ui.GoToMenu();
        else if (ui && command == "screenshot") Object.FindObjectOfType<Screenshot>().TakeScreenshot();
        else if (ui && int.TryParse(command, out int n) && n >= 1 && n <= 4)
        {
            List<Card> hand = Object.FindObjectOfType<Player>().cardHolder.Cards;
            if (n > hand.Count) return "there is no card " + n;
            if (!Pressable(hand[n - 1])) return "card " + n + " can't be pressed now";
            hand[n - 1].OnPressed();
        }
        else return "unknown command: " + command;
        // A null answer makes Program print a fresh picture.
        return null;
    }

    // Runs frames for the given seconds, then pictures the screen with the sounds and ads since the
    // last call.
    public static string Run(float seconds)
    {
        var ads = new List<string>();
        // Example: Run(3) is Math.Round(3 / (1/60)) = 180 frames. A zero or negative time runs
        // none.
        for (int i = (int)Math.Round(seconds / Engine.STEP); i > 0; i--)
        {
            Engine.Frame();
            // Engine clears GUI.drawn before each frame's OnGUI. Each label is listed once, or
            // twice if it was also drawn while timeScale was 0.
            foreach (string label in GUI.drawn.OfType<string>())
            {
                string seen = "overlay \"" + label + "\"" + (Time.timeScale == 0 ? " (time stands still)" : "");
                if (!ads.Contains(seen)) ads.Add(seen);
            }
        }
        ads.AddRange(GoogleMobileAds.Api.Ad.shown.Select(id => "ad shown: " + id));
        GoogleMobileAds.Api.Ad.shown.Clear();
        // Example: Card played three times, then Music once, gives "Card x3, Music"; GroupBy keeps
        // the order of first appearance.
        string sounds = string.Join(", ", AudioSource.played.GroupBy(c => c.name).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
        AudioSource.played.Clear();
        return Picture() + "Sounds: " + sounds + "\nAds: " + string.Join("; ", ads) + "\n";
    }

    // The screen as text: the visible texts, then each holder's cards as shown.
    public static string Picture()
    {
        var s = new StringBuilder("== " + Engine.scenes[Application.loadedLevel].name + " ==\n");
        foreach (Text t in Object.FindObjectsOfType<Text>())
            if (t.enabled && t.gameObject.name != "Rank" && t.gameObject.name != "Count") s.AppendLine(t.text);
        int n = 0;
        foreach (PlayerBase p in Object.FindObjectsOfType<PlayerBase>())
            s.AppendLine((p is Player ? "You" : "Opponent " + ++n) + ": " + Shown(p.cardHolder) + " | pile " + Shown(p.cardPile));
        if (table) s.AppendLine("Table: " + Shown(table) + "\nStock: " + ((Text)Get(stock, "piledAmount")).text);
        return s.ToString();
    }

    static string Shown(CardHolder h)
    {
        // A CardPile is tested first and shows its count and top card, e.g. "3, top back". Any
        // other holder lists each card with a 1-based index and a star when pressable, e.g. "1)
        // back  2) back*".
        if (h is CardPile pile)
            return ((Text)Get(pile, "piledAmount")).text + (pile.topCard ? ", top " + Shown(pile.topCard) : "");
        return string.Join("  ", h.Cards.Select((c, i) => (i + 1) + ") " + Shown(c) + (Pressable(c) ? "*" : "")));
    }

    static string Shown(Card c)
    {
        var rank = (Text)Get(c, "rankText");
        // A disabled rank label means the card shows its back. Otherwise the rank text and the
        // face sprite's name are joined.
        return rank.enabled ? rank.text + " " + ((Image)Get(c, "image")).sprite.name : "back";
    }
}

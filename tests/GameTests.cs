using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game through the scenes as the example host builds them; the engine's state is shared.
public class GameTests
{
    /// <summary>
    /// Looked up on every use and never cached, since restart and menu load new scenes and the old
    /// GameplayManager is destroyed, as the restart case checks; Players, Table and Stock are
    /// private fields of that manager.
    /// </summary>
    static Player You => Object.FindObjectOfType<Player>();
    static Opponent[] Opponents => Object.FindObjectsOfType<Opponent>();
    static List<PlayerBase> Players => (List<PlayerBase>)Scenes.Get(GameplayManager.instance, "players");
    static CardHolder Table => (CardHolder)Scenes.Get(GameplayManager.instance, "tableCards");
    static CardPile Stock => (CardPile)Scenes.Get(GameplayManager.instance, "remainingCards");
    static GameObject EndPanel => (GameObject)Scenes.Get(Object.FindObjectOfType<GameplayInterfaceManager>(), "endGameParent");
    /// <summary>
    /// Reads the pile's on-screen label rather than its list, so the label can be checked against
    /// the cards it should count.
    /// </summary>
    static string Count(CardPile pile) => ((Text)Scenes.Get(pile, "piledAmount")).text;

    /// <summary>
    /// Boot leaves level 0 loaded; 0.1 s of running is enough to reach level 1, the menu.
    /// </summary>
    static void Menu()
    {
        Scenes.Boot();
        Scenes.Run(0.1f);
    }

    /// <summary>
    /// Returns the host output from the first 0.1 s of gameplay, where the deal sound is reported.
    /// </summary>
    static string Play()
    {
        Menu();
        Scenes.Command("play");
        return Scenes.Run(0.1f);
    }

    static void UntilYourTurnOrTheEnd()
    {
        // Steps single frames until the end panel is active or a card in the player's hand can be
        // pressed, which is the sign of the player's turn; at most 600 frames are run if neither
        // happens.
        for (int i = 0; i < 600 && !EndPanel.activeSelf && !You.cardHolder.Cards.Any(Scenes.Pressable); i++) Engine.Frame();
    }

    /// <summary>
    /// First throws if no stock card matches, so each caller relies on the stock still holding such
    /// a card.
    /// </summary>
    static Card FromStock(Func<Card, bool> which) => Stock.Cards.First(which);

    // Moves the table and every pile into the stock.
    static void ClearTableAndPiles()
    {
        Stock.AddFrom(Table);
        // Hands are left alone, so the next play still comes from a hand.
        foreach (PlayerBase p in Players) Stock.AddFrom(p.cardPile);
    }

    [Fact]
    public void StartReachesTheMenuWithTheManagersAlive()
    {
        Scenes.Boot();
        // Booting alone does not change scene; the switch to the menu happens only once time runs.
        Assert.Equal(0, Application.loadedLevel);
        Scenes.Run(0.1f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Object.FindObjectOfType<MainMenuManager>());
        Assert.True(AdMobManager.Instance && SoundEffectsManager.instance && BackgroundMusicManager.instance);
        Assert.Equal(AdMobManager.APP_ID, MobileAds.appId);
        // An interstitial is expected to be loaded right after start; the failed-load case checks
        // the other path.
        Assert.True(AdMobManager.Instance.adMobInterstitial.IsLoaded());
        Assert.True(((AudioSource)Scenes.Get(BackgroundMusicManager.instance, "musicSource")).isPlaying);
    }

    [Fact]
    public void PlayLoadsGameplayAndTheManagersSurvive()
    {
        Play();
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(GameplayManager.instance && AdMobManager.Instance && SoundEffectsManager.instance && BackgroundMusicManager.instance);
    }

    [Fact]
    public void TheDealGivesEachHolderItsCardsWithTheirLabelsAndSprites()
    {
        // From a game the player starts, so that no card has moved yet.
        string seen = Play();
        // Players[0] is taken to be the one who starts. Up to four more games are started until
        // that is the player, so no card has moved when the checks run.
        for (int i = 0; i < 4 && Players[0] != You; i++) seen = Play();
        Assert.Contains("Sounds: CardFan\n", seen);
        List<Card> hand = You.cardHolder.Cards, table = Table.Cards;
        // Two decks make 104 cards: four in each of four hands and five on the table leave 104 −
        // 16 − 5 = 83 in the stock.
        Assert.Equal(4, hand.Count);
        Assert.Equal(5, table.Select(c => c.Rank).Distinct().Count());
        Assert.All(Opponents, o => Assert.Equal(4, o.cardHolder.Cards.Count));
        Assert.Equal(83, Stock.Cards.Count);
        Assert.Equal("83", Count(Stock));
        var all = hand.Concat(table).Concat(Opponents.SelectMany(o => o.cardHolder.Cards)).Concat(Stock.Cards).ToList();
        // Deck, suit and rank together identify a card, so 104 distinct triples mean no card was
        // lost or dealt twice.
        Assert.Equal(104, all.Select(c => (c.Deck, c.Suit, c.Rank)).Distinct().Count());
        string[] labels = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
        foreach (Card c in all)
        {
            var rank = (Text)Scenes.Get(c, "rankText");
            bool faceUp = hand.Contains(c) || table.Contains(c);
            string deck = c.Deck.ToString().ToLower();
            // The label array is indexed by the rank's enum value, so the ranks run from 0 for the
            // ace to 12 for the king.
            Assert.Equal(labels[(int)c.Rank], rank.text);
            Assert.Equal(faceUp, rank.enabled);
            // Only the player's hand and the table are face up; every other card shows the back
            // sprite of its deck, and its rank text is disabled.
            Assert.Equal(faceUp ? c.Suit.ToString().ToLower() + "_" + deck : "back_" + deck, ((Image)Scenes.Get(c, "image")).sprite.name);
        }
    }

    [Fact]
    public void ThePlayersCardCapturesStealsOrGoesOnTheTable()
    {
        Play();
        UntilYourTurnOrTheEnd();
        ClearTableAndPiles();
        Card card = You.cardHolder.Cards[0];
        // With the table and piles empty, a single card of the same rank on the table is the only
        // thing the first hand card can take.
        Card match = FromStock(c => c.Rank == card.Rank);
        Table.AddCard(match);
        // A null reply means the press was accepted; the taken card goes under the played one,
        // which becomes the pile's top card.
        Assert.Null(Scenes.Command("1"));
        Assert.Equal(new[] { match, card }, You.cardPile.Cards);
        Assert.Same(card, You.cardPile.topCard);
        Assert.Equal("2", Count(You.cardPile));
        Assert.Empty(Table.Cards);

        // Outside the player's turn a press does nothing.
        Card next = You.cardHolder.Cards[0];
        Assert.False(Scenes.Pressable(next));
        next.OnPressed();
        Assert.Contains(next, You.cardHolder.Cards);

        UntilYourTurnOrTheEnd();
        ClearTableAndPiles();
        card = You.cardHolder.Cards[0];
        // Second round: a matching card is put on top of an opponent's pile, over one that does
        // not match; playing takes the whole pile, keeps its order, and puts the played card on
        // top.
        CardPile theirs = Opponents[1].cardPile;
        Card under = FromStock(c => c.Rank != card.Rank);
        theirs.AddCard(under);
        match = FromStock(c => c.Rank == card.Rank);
        theirs.AddCard(match);
        Scenes.Command("1");
        Assert.Equal(new[] { under, match, card }, You.cardPile.Cards);
        Assert.Empty(theirs.Cards);
        Assert.Equal("0", Count(theirs));

        UntilYourTurnOrTheEnd();
        ClearTableAndPiles();
        // Third round: nothing can match, so the card goes to the table and the player's pile
        // stays empty.
        card = You.cardHolder.Cards[0];
        Scenes.Command("1");
        Assert.Equal(new[] { card }, Table.Cards);
        Assert.Empty(You.cardPile.Cards);
    }

    [Fact]
    public void AnOpponentPlaysItsFirstCardThatTakesElseItsFirstCard()
    {
        Play();
        UntilYourTurnOrTheEnd();
        // first and second are the seats that play straight after the player, taking four seats in
        // turn order.
        int you = Players.IndexOf(You);
        var first = (Opponent)Players[(you + 1) % 4];
        var second = (Opponent)Players[(you + 2) % 4];
        ClearTableAndPiles();
        // Hands are emptied too, so each holds only what is set up here: a king for the player,
        // ace then two for first, three then four for second.
        foreach (PlayerBase p in Players) Stock.AddFrom(p.cardHolder);
        // The king takes nothing, since the table holds only a two and every pile is empty.
        You.cardHolder.AddCard(FromStock(c => c.Rank == Card.CARD_RANK.KING));
        Card ace = FromStock(c => c.Rank == Card.CARD_RANK.ACE);
        Card two = FromStock(c => c.Rank == Card.CARD_RANK.TWO);
        first.cardHolder.AddCard(new List<Card> { ace, two });
        Card onTable = FromStock(c => c.Rank == Card.CARD_RANK.TWO);
        Table.AddCard(onTable);
        Card three = FromStock(c => c.Rank == Card.CARD_RANK.THREE);
        second.cardHolder.AddCard(new List<Card> { three, FromStock(c => c.Rank == Card.CARD_RANK.FOUR) });
        Scenes.Command("1");
        // The opponent waits: after one frame and 0.8 s it still holds both cards, and within the
        // next 0.1 s it plays, which the host reports as the Card sound.
        Engine.Frame();
        Scenes.Run(0.8f);
        Assert.Equal(2, first.cardHolder.Cards.Count);
        Assert.Contains("Sounds: Card", Scenes.Run(0.1f));
        // Its ace takes nothing, so it plays the two, its first card that takes; the two lands
        // face up over the table's two.
        Assert.Equal(new[] { onTable, two }, first.cardPile.Cards);
        Assert.True(((Text)Scenes.Get(two, "rankText")).enabled);
        Assert.Equal(new[] { ace }, first.cardHolder.Cards);

        // Neither the three nor the four of the second opponent takes, so its first card, the
        // three, goes face up onto the table.
        Scenes.Run(0.85f);
        Assert.Same(three, Table.Cards.Last());
        Assert.True(((Text)Scenes.Get(three, "rankText")).enabled);
    }

    [Fact]
    public void HandsAreDealtAgainUntilTheStockRunsOutThenThePilesDecide()
    {
        Play();
        // Moving cards to this extra holder leaves 26 in the stock, so the game ends after three
        // deals; the cards set aside are reused below to fill piles.
        CardHolder aside = new GameObject("Aside").AddComponent<CardHolder>();
        while (Stock.Cards.Count > 26) aside.AddCard(Stock.Cards[0], false);
        int presses = 0;
        // One press for each of the player's turns, stopping at 20 presses if the end never comes.
        for (UntilYourTurnOrTheEnd(); !EndPanel.activeSelf && presses < 20; UntilYourTurnOrTheEnd())
        {
            Scenes.Command("1");
            presses++;
        }
        // 4 dealt, 4 more from 26, then 2 each from 10, and 2 left over.
        Assert.Equal(10, presses);
        // 26 − 16 = 10 after the second deal and 10 − 8 = 2 after the third, too few for another
        // deal.
        Assert.Equal("2", Count(Stock));
        // The player's pile is compared with the largest opponent pile: more wins, fewer loses,
        // equal draws.
        int mine = You.cardPile.Cards.Count, most = Opponents.Max(o => o.cardPile.Cards.Count);
        Text endText = EndPanel.GetComponent<Text>();
        Assert.Equal(LanguageManager.GetText(mine > most ? "win" : mine < most ? "lose" : "draw"), endText.text);

        // Each case fills the piles by hand, for example 3 against 2 must win, then calls EndGame
        // directly; exactly one clip must play, Win for a win and LoseDraw for both a loss and a
        // draw.
        foreach (var (yours, theirs, id, clip) in new[] { (3, 2, "win", "Win"), (2, 3, "lose", "LoseDraw"), (2, 2, "draw", "LoseDraw") })
        {
            ClearTableAndPiles();
            You.cardPile.AddCard(aside.Cards.Take(yours).ToList(), false);
            Opponents[2].cardPile.AddCard(aside.Cards.Take(theirs).ToList(), false);
            AudioSource.played.Clear();
            GameplayManager.instance.Invoke("EndGame", 0);
            Engine.Frame();
            Assert.Equal(LanguageManager.GetText(id), endText.text);
            Assert.Equal(new[] { clip }, AudioSource.played.Select(c => c.name));
        }
    }

    [Fact]
    public void ACardSlidesToItsHoldersCentreAndStopsThere()
    {
        Play();
        // Two seconds let the dealt card settle at its holder before the move starts.
        Scenes.Run(2);
        Card card = You.cardHolder.Cards[0];
        var moving = (RectTransform)Scenes.Get(card, "moveParent");
        Vector3 from = moving.position, to = Table.transform.position;
        Assert.Equal(You.cardHolder.transform.position, from);
        Table.AddCard(card);
        Engine.Frame();
        // One frame brings the card 1000 / 60 ≈ 16.67 units closer, checked to two decimals; this
        // needs the start to be at least that far from the table.
        Assert.Equal(((Vector2)(to - from)).magnitude - 1000f / 60, ((Vector2)(to - moving.position)).magnitude, 2);
        Scenes.Run(2);
        Assert.Equal(to, moving.position);
        // Once there, the card's own anchored position is zero within its holder.
        Assert.Equal(Vector2.zero, card.RectTransform.anchoredPosition);
    }

    [Fact]
    public void PauseShowsThePanelAndResumeHidesIt()
    {
        Play();
        Scenes.Command("pause");
        // The picture is the host's text rendering of the screen, and the pause panel appears in
        // it as the word Paused.
        Assert.Contains("Paused", Scenes.Picture());
        Scenes.Command("resume");
        Assert.DoesNotContain("Paused", Scenes.Picture());
    }

    [Fact]
    public void RestartDealsAgainWithTheNextStarterAndMenuLeaves()
    {
        Play();
        // The fixed seating puts the player first, then the opponents as found; Players must be
        // that seating rotated so that the starter leads.
        var order = new List<PlayerBase> { You }.Concat(Opponents).ToList();
        int starter = order.IndexOf(Players[0]);
        Assert.Equal(Enumerable.Range(0, 4).Select(i => order[(starter + i) % 4]), Players);
        GameplayManager old = GameplayManager.instance;
        // Restart reloads gameplay with a new manager and a full 83-card stock, and the next seat
        // starts.
        Scenes.Command("restart");
        Scenes.Run(0.1f);
        Assert.False(old);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(83, Stock.Cards.Count);
        order = new List<PlayerBase> { You }.Concat(Opponents).ToList();
        Assert.Equal((starter + 1) % 4, order.IndexOf(Players[0]));
        Scenes.Command("menu");
        Scenes.Run(0.1f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void SoundOffSilencesMusicAndEffectsUntilItIsOnAgain()
    {
        Menu();
        Text label = Object.FindObjectOfType<LanguageHandler>().GetComponent<Text>();
        var music = (AudioSource)Scenes.Get(BackgroundMusicManager.instance, "musicSource");
        // The first LanguageHandler found carries the sound toggle's text.
        Assert.Equal(LanguageManager.GetText("sound_on"), label.text);
        Scenes.Command("sound");
        Assert.Equal(LanguageManager.GetText("sound_off"), label.text);
        Assert.False(BackgroundMusicManager.instance.IsSoundEnabled());
        Assert.False(music.isPlaying);
        AudioSource.played.Clear();
        Scenes.Command("play");
        Scenes.Run(0.1f);
        // With sound off, a card reaching the table records no clip.
        Table.AddCard(Stock.Cards[0]);
        Assert.Empty(AudioSource.played);
        Scenes.Command("menu");
        Scenes.Run(0.1f);
        // Turning sound on again in the menu restarts the music before any effect, so Music is
        // recorded first.
        Scenes.Command("sound");
        Assert.True(music.isPlaying);
        SoundEffectsManager.instance.Play("Card");
        Assert.Equal(new[] { "Music", "Card" }, AudioSource.played.Select(c => c.name));
    }

    [Fact]
    public void LanguageCyclesBackRoundAndEveryHandlerFollows()
    {
        Menu();
        Text label = Object.FindObjectOfType<LanguageHandler>().GetComponent<Text>();
        string english = label.text;
        // One press moves from English to Spanish, and the handler relabels at once without a
        // scene load.
        Scenes.Command("language");
        Assert.Equal(LanguageManager.LANGUAGE.SPANISH, LanguageManager.currentLanguage);
        Assert.NotEqual(english, label.text);
        Assert.Equal(LanguageManager.GetText("sound_on"), label.text);
        Scenes.Command("play");
        Scenes.Run(0.1f);
        GameplayManager.instance.Invoke("EndGame", 0);
        Engine.Frame();
        // The gameplay end panel also follows the current language.
        Assert.Contains(EndPanel.GetComponent<Text>().text, new[] { "win", "lose", "draw" }.Select(LanguageManager.GetText));
        Scenes.Command("menu");
        Scenes.Run(0.1f);
        // A second press returns to the first text, so the cycle holds two languages.
        Scenes.Command("language");
        Assert.Equal(english, Object.FindObjectOfType<LanguageHandler>().GetComponent<Text>().text);
    }

    [Fact]
    public void AnAdNeedsASecondRequestAnd180Seconds()
    {
        Menu();
        // The first request shows nothing, and neither does a second within the 180 s gap; after
        // 180 s a request shows the ad within 3 s, and two more requests straight after show
        // nothing.
        AdMobManager.Instance.ShowInterstitial();
        Assert.DoesNotContain("ad shown", Scenes.Run(3));
        AdMobManager.Instance.ShowInterstitial();
        Assert.DoesNotContain("ad shown", Scenes.Run(3));
        Scenes.Run(180);
        AdMobManager.Instance.ShowInterstitial();
        Assert.Contains("ad shown: " + AdMobManager.AD_UNIT_ID_INTERSTITIAL, Scenes.Run(3));
        AdMobManager.Instance.ShowInterstitial();
        AdMobManager.Instance.ShowInterstitial();
        Assert.DoesNotContain("ad shown", Scenes.Run(3));
    }

    [Fact]
    public void OpeningAnAdPausesTimeAndInputThenRestoresThem()
    {
        Menu();
        var module = Object.FindObjectOfType<StandaloneInputModule>();
        // The input module is disabled beforehand to check that resuming does not turn it on.
        module.enabled = false;
        // A scale other than 1 shows that the earlier scale, not a default, is restored.
        Time.timeScale = 0.5f;
        AdMobManager.Instance.ShowInterstitial();
        // 181 s puts this request past the 180 s gap after the first one.
        Scenes.Run(181);
        AdMobManager.Instance.ShowInterstitial();
        Engine.Frame();
        Assert.Contains("Opening advertisement...", GUI.drawn);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Object.FindObjectOfType<EventSystem>().enabled);
        // Host commands are refused while input is paused.
        Assert.Equal("input is paused", Scenes.Command("play"));
        // The ad appears between 1.4 and 1.6 s after the message, while time is still stopped;
        // half a second later the scale, the EventSystem and an empty GUI are back.
        Assert.DoesNotContain("ad shown", Scenes.Run(1.4f));
        Assert.Contains("ad shown", Scenes.Run(0.2f));
        Assert.Equal(0, Time.timeScale);
        Scenes.Run(0.5f);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(Object.FindObjectOfType<EventSystem>().enabled);
        Assert.False(module.enabled);
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void AFailedLoadIsRetriedAfter30SecondsAndAClosedAdReplaced()
    {
        // The first load fails and is retried after 30 s, so the ad is still unloaded at 29.9 s
        // and loaded by 30.1 s.
        Ad.failLoads = 1;
        Menu();
        AdMobInterstitial interstitial = AdMobManager.Instance.adMobInterstitial;
        Assert.False(interstitial.IsLoaded());
        Scenes.Run(29.9f);
        Assert.False(interstitial.IsLoaded());
        Scenes.Run(0.2f);
        Assert.True(interstitial.IsLoaded());
        var shown = (InterstitialAd)Scenes.Get(interstitial, "interstitial");
        // Showing uses the ad up: the shown InterstitialAd is no longer loaded, and a new one has
        // been created and loaded in its place.
        interstitial.Show();
        Engine.Frame();
        Assert.False(shown.IsLoaded());
        Assert.NotSame(shown, Scenes.Get(interstitial, "interstitial"));
        Assert.True(interstitial.IsLoaded());
    }

    [Fact]
    public void RewardedVideoIsOffAndOnlyCountsAsARequest()
    {
        Menu();
        bool rewarded = false;
        // The rewarded video never opens, never loads and never calls back, yet the request still
        // counts, so an interstitial request 181 s later is shown.
        AdMobManager.Instance.ShowRewardedVideo(() => rewarded = true);
        Assert.DoesNotContain("Opening", Scenes.Run(181));
        Assert.False(AdMobManager.Instance.adMobRewardedVideo.IsLoaded());
        AdMobManager.Instance.ShowInterstitial();
        Assert.Contains("ad shown: " + AdMobManager.AD_UNIT_ID_INTERSTITIAL, Scenes.Run(3));
        Assert.False(rewarded);
    }

    [Fact]
    public void ScreenshotWritesThePictureOfTheScreen()
    {
        Play();
        // Deleted first, so the read can only find a file written by this command.
        File.Delete("Screenshot");
        Scenes.Command("screenshot");
        Assert.Equal(Scenes.Picture(), File.ReadAllText("Screenshot"));
    }

    [Fact]
    public void PositionByPercentPlacesOnTheChosenAxesOnly()
    {
        Play();
        // The table sits at the screen centre, which gives a 1280 by 720 screen.
        Assert.Equal(new Vector3(640, 360), Table.transform.position);
        var go = new GameObject("Row");
        go.transform.localPosition = new Vector3(7, 8, 9);
        go.SetActive(false);
        Type axis = typeof(PositionByPercent).GetNestedType("POSITION_TO_CHANGE", BindingFlags.NonPublic);
        // Only Y is placed: 0.75 × 720 + 10 = 550, while x and z keep 7 and 9.
        Scenes.Add<PositionByPercent>(go, "x", 0.25f, "y", 0.75f, "offsetY", 10f, "direction", Enum.Parse(axis, "Y"));
        go.SetActive(true);
        Assert.Equal(new Vector3(7, 550, 9), go.transform.position);
        Engine.Frame();
        // The component removes itself after one frame.
        Assert.Null(go.GetComponent<PositionByPercent>());
        // Fractions map to pixels: 0.25 × 1280 = 320 and 0.75 × 720 = 540.
        Assert.Equal(new Vector2(320, 540), PositionByPercent.Get(0.25f, 0.75f));
        // With a null third argument both x and y are set, 0.5 × 1280 = 640 and 0.5 × 720 = 360,
        // and z keeps its 9.
        PositionByPercent.Set(go.transform, new Vector2(0.5f, 0.5f), null);
        Assert.Equal(new Vector3(640, 360, 9), go.transform.position);
        Assert.Equal(1280f / 720, PositionByPercent.GetRatio());
    }

    [Fact]
    public void DeleteChildrenRemovesEveryChild()
    {
        Menu();
        Transform parent = new GameObject("Parent").transform;
        for (int i = 0; i < 6; i++) new GameObject("Child").transform.SetParent(parent);
        Transform first = parent.GetChild(0);
        DeleteChildren.All(parent);
        // All leaves the children in place until the frame ends; ImmediateAll removes them at
        // once.
        Assert.Equal(6, parent.childCount);
        Engine.Frame();
        Assert.Equal(0, parent.childCount);
        Assert.False(first);
        for (int i = 0; i < 6; i++) new GameObject("Child").transform.SetParent(parent);
        DeleteChildren.ImmediateAll(parent);
        Assert.Equal(0, parent.childCount);
    }

    [Fact]
    public void ShufflesKeepEveryItemChangeTheOrderAndNeverThrow()
    {
        List<int> numbers = Enumerable.Range(0, 104).ToList();
        // After 500 shuffles with argument 1, each of the numbers 0 to 103 must still be present
        // exactly once, and the list must not be back in sorted order.
        for (int i = 0; i < 500; i++) ListFunctions.Shuffle(numbers, 1);
        Assert.Equal(Enumerable.Range(0, 104), numbers.OrderBy(n => n));
        Assert.NotEqual(Enumerable.Range(0, 104), numbers);
        Play();
        List<Card> cards = Stock.Cards.ToList();
        // A copy of the stock is shuffled with argument 2 and must hold the same cards in a
        // different order; the stock's own list is not passed and keeps its order.
        DeckGenerator.ShuffleCards(cards, 2);
        Assert.True(cards.ToHashSet().SetEquals(Stock.Cards));
        Assert.NotEqual(Stock.Cards, cards);
    }
}

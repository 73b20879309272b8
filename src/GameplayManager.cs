using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs turns in a fixed order. Index 0 starts each round of dealing.
/// </summary>
public class GameplayManager : MonoBehaviour
{
    public static GameplayManager instance { get; private set; }

    [SerializeField]
    private CardHolder tableCards;
    [SerializeField]
    private CardPile remainingCards;
    [SerializeField]
    private Player player;
    [SerializeField]
    private GameplayInterfaceManager interfaceManager;

    private List<Opponent> oponents = new List<Opponent>();

    // All players, sorted by turn (array index).
    private List<PlayerBase> players = new List<PlayerBase>();
    // The current turn (player index).
    private int turn;
    // The number of players in this game.
    private int playersCount;

	// Index of the turn order used by the next game.
	private static int starterIndex = 0;

    private void Awake()
    {
        instance = this;
        SoundEffectsManager.instance.Play("CardFan");
    }


    // Adds an oponent
    public void AddOponent(Opponent o)
    {
        oponents.Add(o);
    }

	/// <summary>
	/// Must be called after all players have received their cards.
	/// </summary>
    public void SetupPlayers() {

		player.SetCardsInteractable (false);


		// Assigns the turn order, rotating the starting player on each game
		if (starterIndex == 0) {
			players.Add (player);
			players.Add (oponents [0]);
			players.Add (oponents [1]);
			players.Add (oponents [2]);
		} else if (starterIndex == 1) {
			players.Add (oponents [0]);
			players.Add (oponents [1]);
			players.Add (oponents [2]);
			players.Add (player);
		} else if (starterIndex == 2) {
			players.Add (oponents [1]);
			players.Add (oponents [2]);
			players.Add (player);
			players.Add (oponents [0]);
		} else if (starterIndex == 3) {
			players.Add (oponents [2]);
			players.Add (player);
			players.Add (oponents [0]);
			players.Add (oponents [1]);
		}


		// The next game is assigned a sequence turn
		starterIndex = (starterIndex + 1) % 4;


		// Sets the order number and turn
        playersCount = players.Count;
		turn = 0;

		// Move to the first player
        StartTurn();
	}

    // Passes the turn to the next player.
    public void PassTurn()
    {
        turn = (turn + 1) % playersCount;

        // The delay lets card moves play out. Invoke uses scaled time, so turns also wait while an
        // ad has the game paused.
        Invoke("StartTurn", DELAY_BETWEEN_TURNS);
    }

    // The amount of time between player plays.
    private const float DELAY_BETWEEN_TURNS = 0.85f;

    // Starts a new turn.
    private void StartTurn()
    {
        // Dealing is checked only when the turn comes back to index 0, so every player has played
        // the same number of cards.
        if (turn == 0)
        {
            CheckDealCards();
        }

        players[turn].StartTurn(players, tableCards);
    }

    // Checks if the cards need to be dealt. If so, deal them.
    private void CheckDealCards()
    {
        // Only player 0's hand is checked, which relies on all hands being dealt and emptied in
        // step.
        if (players[0].cardHolder.Cards.Count > 0)
        {
            return;
        }

        List<Card> cards = remainingCards.Cards;
        // With fewer than 4 per player left, the remainder is split evenly. For example, 10 cards
        // among 4 players gives 2 each, and the 2 left over stay in the pile. When 0 can be dealt,
        // the game ends.
        int amountPerPlayer = ((cards.Count < playersCount * CardsGenerator.CARDS_PER_PLAYER) ? (cards.Count / playersCount) : CardsGenerator.CARDS_PER_PLAYER);
        if (amountPerPlayer == 0)
        {
            EndGame();
            return;
        }

        // All players get cards.
        foreach (PlayerBase p in players)
        {
            p.cardHolder.AddCard(remainingCards.GetTopCards(amountPerPlayer));
        }

        // Disables the player cards (they're enabled at the start of their turn).
        if (player != players[turn])
            player.SetCardsInteractable(false);
    }

    // Calls calculation functions for when the player plays a card.
    public void CardPressed(Card c)
    {
        // Presses outside the player's own turn are ignored.
        if (player != players[turn])
            return;

        bool played = TryTakeFromTable(player, c);

        // |= instead of || means a card that took from the table still tries a steal. After the
        // table capture it already sits in the pile, and TrySteal adds it again.
        played |= TrySteal(player, c);

        // If there was no combination found, the card is simply placed on the table.
        if (!played)
            PlaceOnTable(c);

        player.EndTurn();
    }

    /// <summary>
    /// Takes the first other player whose top card matches the rank, in turn order. It moves their
    /// whole pile, then puts c on top so c becomes the new top card.
    /// </summary>
    public bool TrySteal(PlayerBase taker, Card c)
    {

        foreach (PlayerBase o in players)
        {
            // Sees for a possible steal from the current oponent.
            if (o != taker && c.CanCombineWith(o.cardPile.topCard))
            {
                // Takes over the oponent pile.
                taker.cardPile.AddFrom(o.cardPile);

                // Adds up the card.
                taker.cardPile.AddCard(c);

                return true;
            }
        }

        return false;
    }

    public bool TryTakeFromTable(PlayerBase taker, Card c)
    {
        // Checks if theres a combination
        Card combination = tableCards.GetCombination(c);
        if (combination)
        {
            // Adds both cards to the player pile.
            taker.cardPile.AddCard(combination);
            taker.cardPile.AddCard(c);
            return true;
        }

        return false;
    }

    public void PlaceOnTable(Card c)
    {
        tableCards.AddCard(c);
    }

    // Ends the game
    private void EndGame()
    {
        int playerPiled = player.cardPile.Cards.Count;
        int maxPiled = 0;
        foreach (Opponent o in oponents)
        {
            int piled = o.cardPile.Cards.Count;
            if (maxPiled < piled)
                maxPiled = piled;
        }

        if (playerPiled == maxPiled)
        {
            interfaceManager.OnDraw();
        }
        else if (playerPiled < maxPiled)
        {
            interfaceManager.OnLose();
        }
        else
        {
            interfaceManager.OnWin();
        }

        AdMobManager.Instance.ShowInterstitial();
    }
}

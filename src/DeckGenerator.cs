using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Card;

/// <summary>
/// Builds two 52-card decks, BLUE then RED, ordered by suit and then rank.
/// </summary>
public class DeckGenerator : MonoBehaviour
{
    private const int NUMBER_OF_DECKS = 2;
    private const int NUMBER_OF_SUITS = 4;
    private const int NUMBER_OF_RANKS = 13;
    private const int CARDS_PER_DECK = 52;
    private const int TOTAL_NUMBER_OF_CARDS = 104;

    [SerializeField]
    private Card cardPrefab;

    [SerializeField]
    private Sprite[] backSprites;
    [SerializeField]
    private Sprite[] frontSpritesRed;
    [SerializeField]
    private Sprite[] frontSpritesBlue;

    // Creates 104 cards and returns a list containing them all, in order.
    public List<Card> CreateAllCards()
    {
        List<Card> cards = new List<Card>();
        for (int deck = 0; deck < NUMBER_OF_DECKS; deck++)
        {
            cards.AddRange(CreateDeck((CARD_DECK)deck));
        }
        return cards;
    }

    // Creates a deck of cards and returns it.
    public List<Card> CreateDeck(CARD_DECK deck)
    {
        List<Card> spawnedCards = new List<Card>();

        for (int suit = 0; suit < NUMBER_OF_SUITS; suit++)
        {
            for (int rank = 0; rank < NUMBER_OF_RANKS; rank++)
            {
                spawnedCards.Add(CreateCard(deck, (CARD_SUIT)suit, (CARD_RANK)rank));
            }
        }
        return spawnedCards;
    }

    // Retrieves the inactive card prefab and gives it life by cloning it and setting it up.
    private Card CreateCard(CARD_DECK deck, CARD_SUIT suit, CARD_RANK rank)
    {
        Card card = Instantiate(cardPrefab);

        // The front sprite is picked by suit only. The rank is shown by the text label.
        Sprite front = deck == CARD_DECK.RED ? frontSpritesRed[(int)suit] : frontSpritesBlue[(int)suit];
        card.Setup(deck, suit, rank, front, backSprites[(int)deck]);

        return card;
    }

    // Shuffles the cards in place, nTimes.
    public static void ShuffleCards(List<Card> cards, int nTimes)
    {
        ListFunctions.Shuffle(cards, nTimes);
    }
}

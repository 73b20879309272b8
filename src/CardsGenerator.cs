/*
 * Sets up a new game. It builds both decks (104 cards) and shuffles them once. It then deals four
 * cards to the player, lays five cards of different ranks on the table, spawns three opponents
 * with four cards each, and piles the rest, all without card sounds. SetupPlayers runs last
 * because it builds the turn order from the player and the three registered opponents.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardsGenerator : DeckGenerator
{
    public const int N_OPONENTS = 3; // one player, three oponents
    public const int CARDS_PER_PLAYER = 4;
    public const int CARDS_ON_TABLE = 5;

    [SerializeField]
    private Opponent oponentPrefab;
    [SerializeField]
    private Transform opponentsHolder;
    [SerializeField]
    private CardPile remainingCardsHolder;
    [SerializeField]
    private PlayerCardHolder playerCardsHolder;
    [SerializeField]
    private CardHolder tableCardsHolder;

    [SerializeField]
    private GameplayManager gameplayManager;

    private void Start()
    {
        List<Card> allCards = CreateAllCards();

        ShuffleCards(allCards, 1);

        playerCardsHolder.AddCard(allCards.GetRange(0, CARDS_PER_PLAYER), false);
        allCards.RemoveRange(0, CARDS_PER_PLAYER);

        GenerateTableWithoutDuplicates(allCards);

        for (int i = 0; i < N_OPONENTS; i++)
        {
            Opponent opo = Instantiate(oponentPrefab);
            opo.transform.SetParent(opponentsHolder, false);
            opo.cardHolder.AddCard(allCards.GetRange(0, CARDS_PER_PLAYER), false);
            allCards.RemoveRange(0, CARDS_PER_PLAYER);
            gameplayManager.AddOponent(opo);
        }

        // Whatever is left goes to the pile: 104 - 4 - 5 - 3 * 4 = 83 cards.
        remainingCardsHolder.AddCard(allCards, false);

        gameplayManager.SetupPlayers();
    }

    private void GenerateTableWithoutDuplicates(List<Card> allCards)
    {
        Card c = null;
        do
        {
            // A random card whose rank is already on the table is skipped and stays in allCards,
            // so the loop keeps drawing until there are five different ranks.
            c = allCards[Random.Range(0, allCards.Count)];
            bool isNewRank = true;
            foreach (Card tableCard in tableCardsHolder.Cards)
            {
                if (c.CanCombineWith(tableCard))
                {
                    isNewRank = false;
                    break;
                }
            }
            if (isNewRank)
            {
                tableCardsHolder.AddCard(c, false);
                allCards.Remove(c);
            }
        } while (tableCardsHolder.Cards.Count < CARDS_ON_TABLE);
    }
}

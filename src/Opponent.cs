using System.Collections.Generic;

/// <summary>
/// Simple AI: plays the first card in hand that captures or steals, otherwise places the first card
/// on the table.
/// </summary>
public class Opponent : PlayerBase
{
    public override void StartTurn(List<PlayerBase> players, CardHolder table)
    {
        // Cant make the move if there are no cards on hand.
        if (cardHolder.Cards.Count == 0)
        {
            return;
        }

        List<PlayerBase> pCopy = new List<PlayerBase>(players);
        ListFunctions.Shuffle(pCopy, 1);

        // The loop returns as soon as it plays, because playing a card changes cardHolder.Cards
        // and would break the foreach.
        foreach (Card c in cardHolder.Cards)
        {
            bool played = GameplayManager.instance.TryTakeFromTable(this, c);

            played |= GameplayManager.instance.TrySteal(this, c);

            if (played)
            {
                base.EndTurn();
                return;
            }
        }
        //no match, place the first card
        GameplayManager.instance.PlaceOnTable(cardHolder.Cards[0]);

        base.EndTurn();
    }
}

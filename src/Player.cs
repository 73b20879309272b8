/*
 * The human player. Its hand becomes clickable when its turn starts and is locked when it ends,
 * while PassTurn only schedules the next turn.
 */
using System.Collections.Generic;

public class Player : PlayerBase
{
    public override void StartTurn(List<PlayerBase> players, CardHolder table)
    {
        base.StartTurn(players, table);
        SetCardsInteractable(true);
    }

    public override void EndTurn()
    {
        base.EndTurn();
        SetCardsInteractable(false);
    }

    public void SetCardsInteractable(bool b)
    {
        foreach (Card c in cardHolder.Cards)
        {
            c.SetInteractable(b);
        }
    }
}

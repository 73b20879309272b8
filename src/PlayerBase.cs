/*
 * Shared base for the player and the opponents. Each has a hand holder and a captured-cards pile
 * set in the inspector, and ending a turn calls GameplayManager.PassTurn.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class PlayerBase : MonoBehaviour
{
    [SerializeField]
    private CardHolder _cardHolder;

    [SerializeField]
    private CardPile _cardPile;

    public CardHolder cardHolder
    {
        get { return _cardHolder; }
    }

    public CardPile cardPile
    {
        get { return _cardPile; }
    }

    public virtual void StartTurn(List<PlayerBase> players, CardHolder table) { }

    public virtual void EndTurn()
    {
        GameplayManager.instance.PassTurn();
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns a list of cards. A card belongs to at most one holder, because AddCard first removes it
/// from its previous holder.
/// </summary>
public class CardHolder : MonoBehaviour
{
    public List<Card> Cards { get; protected set; }

    // If the Card position should be refreshed in the next LateUpdate.
    private bool refreshCardsPosition;

    // If the Card should show their content when added to this holder.
    [SerializeField]
    protected bool showContentOnAdd = true;

    private void Awake()
    {
        Cards = new List<Card>();
    }

    // Adds a range of Cards to this holder.
    public virtual void AddCard(List<Card> card, bool playSound = true)
    {
        foreach (Card c in card)
        {
            AddCard(c, playSound);
        }
    }

    // Adds all the Cards from another holder to this holder.
    public virtual void AddFrom(CardHolder ch, bool playSound = true)
    {
        // This always reads index 0, because each AddCard removes that card from ch, so the loop
        // ends when ch is empty. If ch is this holder, it never ends.
        while (ch.Cards.Count > 0)
        {
            AddCard(ch.Cards[0], playSound);
        }
    }

    // Returns the first Card that can be combined with the received card.
    public virtual Card GetCombination(Card card)
    {
        foreach (Card c in Cards)
        {
            if (card.CanCombineWith(c))
            {
                return c;
            }
        }
        return null;
    }

    // Adds a Card to this holder.
    public virtual void AddCard(Card card, bool playSound = true)
    {
        if (playSound) SoundEffectsManager.instance.Play("Card");

        // Removes card from its current holder.
        card.RemoveFromHolder();

        card.SetHolder(this);
        card.ShowContent(showContentOnAdd);

        Cards.Add(card);

        // Refresh the card position next LateUpdate.
        refreshCardsPosition = true;
    }

    // Removes a card from this holder.
    public virtual void RemoveCard(Card card)
    {
        Cards.Remove(card);
        // Refresh the card position next LateUpdate.
        refreshCardsPosition = true;
    }

    // Sets the cards interactable status
    public void SetInteractable(bool b)
    {
        foreach (Card c in Cards)
        {
            c.SetInteractable(b);
        }
    }

    // Refreshes the cards position if needed.
    private void LateUpdate()
    {
        if (refreshCardsPosition)
        {
            foreach (Card c in Cards)
            {
                c.PositionateInHolder();
            }
            refreshCardsPosition = false;
        }
    }
}

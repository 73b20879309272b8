using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pile whose last-added card is its top card. That top card is what opponents can steal against.
/// </summary>
public class CardPile : CardHolder
{
    [SerializeField]
    private Text piledAmount;

	public Card topCard { get; private set; }

	// Overrides the AddCard function to set the added card as the top card of the pile.
	public override void AddCard (Card c, bool playSound = true)
	{
		topCard = c;
		// The card becomes the last sibling so it is drawn above the rest of the pile.
		topCard.transform.SetAsLastSibling ();
		base.AddCard (c, playSound);
		UpdatePiledAmount ();
	}

	// Overrides the RemoveCard function to refresh the top card on the pile.
	public override void RemoveCard (Card c)
	{
		base.RemoveCard (c);

		int count = Cards.Count;

		// When the top card leaves, the newest remaining card becomes the top. An empty pile has a
		// null top, which CanCombineWith treats as no match.
		if (c == topCard) {
			if (count == 0) {
				topCard = null;
			} else {
				topCard = Cards [count - 1];
			}
		}

		UpdatePiledAmount ();
	}

	public virtual List<Card> GetTopCards (int nCards)
	{
		// Returns the last nCards in add order. This throws if nCards exceeds Count. Callers must
		// copy or consume the result before the pile changes.
		return Cards.GetRange (Cards.Count - nCards, nCards);
	}

	// Updates the pile text with the amount of cards it has.
	private void UpdatePiledAmount ()
	{
		// Checks if the pile has the text property set to avoid NULL exceptions.
		if (piledAmount)
			piledAmount.text = Cards.Count + "";
	}

}

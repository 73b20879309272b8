/// <summary>
/// The hand of an opponent. Cards are hidden while held and revealed once played out of it.
/// </summary>
public class OponentCardHolder : CardHolder {

	// Adds a card to this holder.
	public override void AddCard(Card c, bool playSound = true)
	{
		// Adds the card to the list normally and sets the content to hidden.
		base.AddCard(c, playSound);
		// This overrides ShowContent in the base call, whatever showContentOnAdd is set to.
		c.ShowContent(false);
	}

	// Removes a card from this holder.
	public override void RemoveCard(Card c)
	{
		// Removes the card from the list normally and sets the content to visible.
		base.RemoveCard(c);
		c.ShowContent(true);
	}
}

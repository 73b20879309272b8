/// <summary>
/// The human's hand. Cards become pressable on add, and stop being pressable once they leave.
/// </summary>
public class PlayerCardHolder : CardHolder {

    // Adds a card to this holder.
    public override void AddCard(Card c, bool playSound = true)
    {
        base.AddCard(c, playSound);
        c.SetInteractable(true);
    }

    // Removes a card from this holder.
    public override void RemoveCard(Card c)
    {
        base.RemoveCard(c);
        c.SetInteractable(false);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A single UI card. Its data is set once in Setup, and from then on it moves between holders
/// through the holder that owns it.
/// </summary>
public class Card : MonoBehaviour
{
    public enum CARD_DECK { BLUE, RED }
    public enum CARD_SUIT { CLUBS, DIAMONDS, HEARTS, SPADES }
    public enum CARD_RANK { ACE, TWO, THREE, FOUR, FIVE, SIX, SEVEN, EIGHT, NINE, TEN, JACK, QUEEN, KING }

    [SerializeField]
    private RectTransform transformUI;
    [SerializeField]
    private Image image;
    [SerializeField]
    private Button button;
    [SerializeField]
    private Text rankText;

    public CARD_DECK Deck { get; private set; }
    public CARD_SUIT Suit { get; private set; }
    public CARD_RANK Rank { get; private set; }

    private Sprite frontSprite;
    private Sprite backSprite;

    public CardHolder Holder { get; private set; }


    public RectTransform RectTransform
    {
        get { return transformUI; }
    }


    private const float SPEED_PIXELS_PER_SECOND = 1000;

    [SerializeField]
    private RectTransform moveParent;
    private Vector2 lastPosition;

    // Inits the Card with the given data.
    public void Setup(CARD_DECK _deck, CARD_SUIT _suit, CARD_RANK _rank, Sprite front, Sprite back, bool showContent = false)
    {
        Deck = _deck;
        Suit = _suit;
        Rank = _rank;
        frontSprite = front;
        backSprite = back;
        LoadContent();
        ShowContent(showContent);
    }

    // Loads the corresponding rank text to the Card.
    public void LoadContent()
    {
        // ACE (0), JACK, QUEEN and KING (10 to 12) show their first letter; TWO to TEN (1 to 9)
        // show their number, one above the enum value.
        int rankValue = (int)Rank;
        if (rankValue == 0 || rankValue > 9)
            rankText.text = Rank.ToString()[0] + "";
        else
            rankText.text = (rankValue + 1) + "";
    }

    public void SetHolder(CardHolder h)
    {
        Holder = h;
    }

    // Shows or hides the content of the card, showing the back image when theres no content, or showing the front content.
    public void ShowContent(bool b)
    {
        image.sprite = b ? frontSprite : backSprite;
        rankText.enabled = b;
    }

    // Sets the interactable state of the Card Button component.
    public void SetInteractable(bool b)
    {
        button.interactable = b;
        button.enabled = b;
    }

    // Function called by the Card Button component for interaction.
    public void OnPressed()
    {
        GameplayManager.instance.CardPressed(this);
    }

    public void RemoveFromHolder()
    {
        if (Holder == null)
            return;
        Holder.RemoveCard(this);
    }

    /// <summary>
    /// Suit and deck are ignored, so a card matches any card of the same rank, including one from
    /// the other deck.
    /// </summary>
    public bool CanCombineWith(Card card)
    {
        if (card == null)
            return false;
        return Rank == card.Rank;
    }

    // Updates the RectTransform anchors and position to center towards the holder.
    public void PositionateInHolder()
    {
        if (Holder == null)
            return;

        // Cards already in this holder are skipped, so refreshing a holder only animates the
        // newcomers.
        if (transform.parent == Holder.transform)
            return;

        Vector2 lastPos = RectTransform.position;

        RectTransform.SetParent(Holder.transform, false);

        // Anchored at the holder's centre, with no offset from it.
        Vector2 centre = Vector2.one * 0.5f;

        RectTransform.anchorMax = centre;
        RectTransform.anchorMin = centre;
        RectTransform.anchoredPosition = Vector2.zero;

        moveParent.position = lastPos;
    }

    // Moves the Card to it's new holder position smoothly, like if it was in motion.
    private void LateUpdate()
    {
        moveParent.localPosition = Vector2.MoveTowards(moveParent.localPosition, Vector2.zero, Time.deltaTime * SPEED_PIXELS_PER_SECOND);
        lastPosition = moveParent.position;
    }
}

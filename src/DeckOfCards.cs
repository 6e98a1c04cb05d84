/*
 * Builds the card objects for one or more 52-card decks and keeps their CardScript components in
 * an array that callers address by position. ShuffleDeck reorders that array, and ShuffleDeck
 * makes one deck on first use if MakeDecks has not run. MakeDecks or ShuffleDeck must run before
 * PositionCard, GetCardFace or GetCardSuit, because those read the array's length. The face and
 * suit queries return -1 for a position outside the array, and PositionCard ignores one.
 */
using UnityEngine;

public class DeckOfCards : MonoBehaviour {

    [SerializeField]
    private GameObject cardPrefab;

    private GameObject[] cardInDeck;
    /// <summary>
    /// Every position-based method reads this array, and ShuffleDeck reorders only this one;
    /// cardInDeck stays in creation order.
    /// </summary>
    private CardScript[] cardInDeckScript;
    private int numOfDecks;
    private bool deckMade;

    public CardScript ReturnCardScript(int placeInDeck)
    {
        return cardInDeckScript[placeInDeck];
    }

    public void MakeDecks(int numOfDecksThatAreBeingUsed)
    {
        int index = 0;

        // Any cards from an earlier call are destroyed before the arrays are replaced.
        DestroyDeck();

        numOfDecks = numOfDecksThatAreBeingUsed;

        cardInDeck = new GameObject[numOfDecks * 52];
        cardInDeckScript = new CardScript[numOfDecks * 52];

        // Each deck adds faces 2 to 14 in suits 0 to 3, so 13 × 4 = 52 cards, in face-major order:
        // before shuffling, indices 0 to 3 are the four 2s and index 4 is the 3 of suit 0.
        for (int i = 1; i <= numOfDecks; i++) {
            for (int cardValue = 2; cardValue < 15; cardValue++) {
                for (int suit = 0; suit < 4; suit++) {
                    cardInDeck[index] = Instantiate(cardPrefab);
                    cardInDeckScript[index] = cardInDeck[index].GetComponent<CardScript>();
                    cardInDeckScript[index].SetCardFace(cardValue);
                    cardInDeckScript[index].SetCardSuit(suit);
                    index++;
                }
            }
        }

        deckMade = true;
    }

    public void RemoveHighlights()
    {
        if (deckMade) {
            for (int index = 0; index < cardInDeckScript.Length; index++) {
                cardInDeckScript[index].HighlightFront(Color.white);
            }
        }
    }

    public void ShuffleDeck()
    {
        if (!deckMade) {
            // A single deck is made when none exists yet.
            MakeDecks(1);
        }

        // set random cardPos float variables for all cards
        for (int index = 0; index < cardInDeckScript.Length; index++) {
            cardInDeckScript[index].SetCardPos(Random.value);
        }

        // sort cards by their random cardPos values
        for (int index = 0; index < cardInDeckScript.Length-1; index++) {
            if (cardInDeckScript[index].GetCardPos() > cardInDeckScript[index+1].GetCardPos()) {
                CardScript tempCardScript = cardInDeckScript[index];
                cardInDeckScript[index] = cardInDeckScript[index+1];
                cardInDeckScript[index+1] = tempCardScript;

                index--;
                if (index >= 0) {
                    index--;
                }
            }
        }
    }

    public void PositionCard(int cardNum, Vector3 moveToPos, Quaternion moveToRot, float cardMoveSpeed, float cardRotateSpeed)
    {
        if (cardNum >= 0 && cardNum < cardInDeckScript.Length) {
            cardInDeckScript[cardNum].MoveCardToVector3(moveToPos, cardMoveSpeed);
            cardInDeckScript[cardNum].RotateCardToQuaternion(moveToRot, cardRotateSpeed);
        }
    }

    public int GetCardFace(int cardPosInArray)
    {
        if (cardPosInArray >= 0 && cardPosInArray < cardInDeckScript.Length) {
            return cardInDeckScript[cardPosInArray].GetCardFace();
        }

        return -1;
    }

    public int GetCardSuit(int cardPosInArray)
    {
        if (cardPosInArray >= 0 && cardPosInArray < cardInDeckScript.Length) {
            return cardInDeckScript[cardPosInArray].GetCardSuit();
        }

        return -1;
    }

    public void DestroyDeck()
    {
        // destroy existing cards
        if (cardInDeckScript != null) {
            for (int index = 0; index < cardInDeckScript.Length; index++) {
                // The array itself is kept; MakeDecks replaces it afterwards.
                cardInDeckScript[index].DestroyCard();
            }
        }
    }
}

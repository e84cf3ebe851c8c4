using System.Collections.Generic;
using UnityEngine;

public class Deck : MonoBehaviour
{
    /// <summary>
    /// Each of the eighteen names appears twice, making 36 cards, which matches the list and stack
    /// capacity.
    /// </summary>
    private static string[] CARD = new string[]
    {
        "2 RED",
        "3 RED",
        "4 RED",
        "5 RED",
        "6 RED",
        "7 RED",
        "8 RED",
        "9 RED",
        "10 RED",
        "2 BLACK",
        "3 BLACK",
        "4 BLACK",
        "5 BLACK",
        "6 BLACK",
        "7 BLACK",
        "8 BLACK",
        "9 BLACK",
        "10 BLACK",
        "2 RED",
        "3 RED",
        "4 RED",
        "5 RED",
        "6 RED",
        "7 RED",
        "8 RED",
        "9 RED",
        "10 RED",
        "2 BLACK",
        "3 BLACK",
        "4 BLACK",
        "5 BLACK",
        "6 BLACK",
        "7 BLACK",
        "8 BLACK",
        "9 BLACK",
        "10 BLACK"
    };

    // USING IN A CLASS DEFINITION
    private List<Card> cardDiscard = new List<Card>(36);

    private Stack<Card> cardDeck = new Stack<Card>(36);

    // SERIALIZED FIELDS
    // Will be exposed in inspector
    // Are identified by scripts
    public Transform discardPile;

    // PREFABS
    // They are references to in-editor objects, which are prefabs.
    // We may want more than one deck, so it is better to refer to prefabs
    // Using serialized fields prepares us for if a different prefab was needed
    // for some other instance.
    public GameObject cardPrefab;

    public float cardOffset;

    // AWAKE
    // Called before the start.
    void Awake()
    {
        // USING LOOPS OVER LIST / CUSTOM SPECIFICLY
        foreach (string type in CARD)
        {
            // INSTANTIATION
            // CREATING NEW COPIES
            // STORE IN VARIABLE WHEN CLONING TO REFER TO LATER
            Card clonedCard = Instantiate(this.cardPrefab, this.transform).GetComponent<Card>();
            clonedCard.SetCard(type);
            clonedCard.ShowFace(false);
            this.cardDiscard.Add(clonedCard);
        }

        // All cards start in the discard list, so this shuffle builds the first draw stack.
        this.reshuffle();
    }

    private void reshuffle()
    {
        int z = 0;
        while (this.cardDiscard.Count > 0)
        {
            // Each step takes a random card from what is left, so every order is equally likely as
            // far as Random.Range allows.
            int cardIndex = Random.Range(0, this.cardDiscard.Count);
            this.cardDeck.Push(this.cardDiscard[cardIndex]);
            this.cardDiscard.RemoveAt(cardIndex);
            // Each card sits a little to the right and nearer the camera than the one under it, so
            // the top card draws in front.
            this.cardDeck.Peek().transform.position = this.transform.position + Vector3.right * (z * this.cardOffset) + Vector3.back * (0.1f * z);
            z++;
        }
    }

    public Card Draw()
    {
        if (this.cardDeck.Count == 0)
        {
            this.reshuffle();
        }
        if (this.cardDeck.Count == 0)
        {
            Debug.Log("No cards left to draw.");
            return null;
        }
        else 
        {
            Card card = this.cardDeck.Pop();
            // Taking the last card at once moves every discarded card back into the stack, and an
            // empty stack takes them back above, so null is returned only when both piles are empty.
            if (this.cardDeck.Count == 0)
            {
                this.reshuffle();
            }
            return card;
        }
    }

    public void Discard(Card card)
    {
        // The index is read before the add so the first discarded card sits exactly on the pile.
        int index = this.cardDiscard.Count;
        this.cardDiscard.Add(card);
        card.transform.position = this.discardPile.position + Vector3.right * (index * this.cardOffset) + Vector3.back * (0.1f * index);
    }
}

/*
 * Holds an ordered list of cards and lays them out every frame in a row centred on the hand. Later
 * cards sit nearer the camera. Players change CARD_WIDTH to spread or fold the row.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hand : MonoBehaviour
{
    private List<Card> cards = new List<Card>();

    public float CARD_WIDTH = 1.0f;

    void Update()
    {
        Vector3 basis = this.transform.position;
        for (int i = 0; i < this.cards.Count; i++)
        {
            // Centring example: with three cards and width 1, the offsets are -1, 0 and 1.
            Vector3 current = basis + Vector3.right * (CARD_WIDTH * (i - (cards.Count - 1)/2f));
            // A lower z puts each later card in front of the one before it.
            current.z = -i;
            this.cards[i].transform.position = current;
        }
    }

    public void AddCard(Card card)
    {
        this.cards.Add(card);
    }

    public void RemoveCard(Card card)
    {
        this.cards.Remove(card);
    }

    public void EnableCards(bool onoff)
    {
        foreach (Card card in this.cards)
        {
            card.GetComponent<BoxCollider2D>().enabled = onoff;
        }
    }

    public void ShowCards(bool onoff)
    {
        foreach (Card card in this.cards)
        {
            card.ShowFace(onoff);
        }
    }
}

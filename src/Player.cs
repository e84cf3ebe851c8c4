/*
 * Connects one player's hand, dice pile and animator to the controller. Each drawn card gets a
 * click listener that passes the card to the controller to be played. The raise and lower
 * animation triggers are paired with coroutines that wait animHalfTimer seconds and then change
 * the card spacing and whether faces show.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Player : MonoBehaviour
{
    UnityEvent endTurn;

    public Controller controller;

    public Hand hand;

    private Card selectedCard;

    [Range(1, 2)]
    public int playerNumber;

    public Pile dicePile;

    public float openCardWidth;

    public float foldedCardWidth = 0.2f;

    public Animator anim;

    public float animHalfTimer = 0.5f;

    private void OnEnable()
    {
        // Saves the hand's starting spacing, so Open can restore it after Fold has changed it.
        this.openCardWidth = this.hand.CARD_WIDTH;
    }

    public int GetScore()
    {
        return this.dicePile.Score;
    }

    public void DrawCard(Deck deck)
    {
        Card card = deck.Draw();
        if (card != null)
        {
            this.hand.AddCard(card);
            // The listener goes again when the card is played, so a card calls only the player
            // whose hand holds it.
            card.clickCard.AddListener(OnClickCard);
        }
    }

    private void OnClickCard(Card card)
    {
        card.clickCard.RemoveListener(OnClickCard);
        this.controller.PlayCards(card, this.hand);
    }

    public void EnableHand(bool onoff)
    {
        this.hand.EnableCards(onoff);
    }

    public void AddDieToPile(Die die)
    {
        this.dicePile.AddDie(die);
    }

    public void ReturnToResting()
    {
        anim.SetTrigger("lower");
        // The hand folds and hides its faces animHalfTimer seconds after the lower trigger, not at
        // once.
        StartCoroutine(Fold());
    }

    IEnumerator Fold()
    {
        yield return new WaitForSeconds(animHalfTimer);
        this.hand.CARD_WIDTH = this.foldedCardWidth;
        this.hand.ShowCards(false);
    }

    public void FrontAndCenter()
    {
        anim.SetTrigger("raise");
        // Fold and Open both wait the same time, so when both are running, the one started later
        // sets the final spacing and face state.
        StartCoroutine(Open());
    }

    IEnumerator Open()
    {
        yield return new WaitForSeconds(animHalfTimer);
        this.hand.CARD_WIDTH = this.openCardWidth;
        this.hand.ShowCards(true);
    }
}

/*
 * Runs a two-player turn loop. Start deals two cards to each player, opens player 1's turn and
 * rolls every fielded die. Each SetTurn deals catch-up cards to the new active player, makes only
 * that hand clickable and raises it while the other hand is lowered. A clicked die goes to the
 * active player's pile and leaves the field, and when the field is empty the pile scores decide
 * the result.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Controller : MonoBehaviour
{
    private const int PLAYER1_TURN = 1;

    private const int PLAYER2_TURN = 2;

    public Player player1;

    public Player player2;

    public Deck deck;

    public TextMeshProUGUI indicator;

    public List<Die> fieldedDice;

    public TextMeshProUGUI endText;

    /// <summary>
    /// Holds PLAYER1_TURN or PLAYER2_TURN; it decides who receives a clicked die and which way
    /// OnEndTurn switches.
    /// </summary>
    private int state;

    // Start is called before the first frame update
    void Start()
    {
        state = PLAYER1_TURN;

        this.player1.DrawCard(this.deck);
        this.player1.DrawCard(this.deck);

        this.player2.DrawCard(this.deck);
        this.player2.DrawCard(this.deck);

        // SetTurn deals more cards, so player 1 opens with three: the opponent's score is 0, and 0
        // / 10 + 1 gives 1.
        this.SetTurn(PLAYER1_TURN);

        this.Reroll();

        this.endText.enabled = false;
    }

    public void Reroll()
    {
        foreach (Die die in this.fieldedDice)
        {
            die.Roll();
        }
    }

    private void SetTurn(int player)
    {
        Player activePlayer;
        Player inactivePlayer;
        if (player.Equals(PLAYER1_TURN))
        {
            state = PLAYER1_TURN;

            activePlayer = this.player1;
            inactivePlayer = this.player2;
        }
        else
        {
            state = PLAYER2_TURN;

            activePlayer = this.player2;
            inactivePlayer = this.player1;
        }

        // Integer division: an opponent with 25 points gives 25 / 10 + 1 = 3 cards, and any score
        // from 0 to 9 gives 1.
        int count = (inactivePlayer.GetScore() / 10) + 1;

        for (int i = count; i > 0; i--)
        {
            // Deck.Draw can return null, and DrawCard then adds nothing, so fewer cards may
            // arrive.
            activePlayer.DrawCard(this.deck);
        }

        activePlayer.EnableHand(true);
        inactivePlayer.EnableHand(false);

        activePlayer.FrontAndCenter();
        inactivePlayer.ReturnToResting();

        this.indicator.SetText("Player {0} turn", player);
    }

    public void OnEndTurn()
    {
        if (state.Equals(PLAYER1_TURN))
        {
            this.SetTurn(PLAYER2_TURN);
            Debug.Log("Player 1 turn ended.");
        }
        else if (state.Equals(PLAYER2_TURN))
        {
            this.SetTurn(PLAYER1_TURN);
            Debug.Log("Player 2 turn ended.");
        }
    }

    public void OnClickDie(Die die)
    {
        if (state.Equals(PLAYER1_TURN))
        {
            this.player1.AddDieToPile(die);
            Debug.Log("Player 1 clicked die.");
        }
        else if (state.Equals(PLAYER2_TURN))
        {
            this.player2.AddDieToPile(die);
            Debug.Log("Player 2 clicked die.");
        }
        // With its collider off, the die can no longer be clicked once it sits in a pile.
        die.GetComponent<Collider2D>().enabled = false;

        this.fieldedDice.Remove(die);
        // Each click takes exactly one die off the field, so the game ends on the click that takes
        // the last one.
        if (this.fieldedDice.Count == 0)
        {
            this.GameOver();
        }
    }

    /// <summary>
    /// The played card leaves the hand and goes to the deck's discard list, from which a later
    /// reshuffle can deal it again.
    /// </summary>
    public void PlayCards(Card card, Hand hand)
    {
        hand.RemoveCard(card);
        this.deck.Discard(card);
    }

    public int State
    {
        // ACCESSOR - only get is allowed, not set.
        get
        {
            return this.state;
        }
    }

    private void GameOver()
    {
        Debug.Log("Game Over");
        // Equal pile scores give a tie; otherwise the higher score wins.
        if (this.player1.GetScore().Equals(this.player2.GetScore()))
        {
            this.endText.SetText("Tie!", true);
        }
        else
        {
            int winner = PLAYER1_TURN;
            if (this.player2.GetScore() > this.player1.GetScore())
            {
                winner = PLAYER2_TURN;
            }
            this.endText.SetText("Player {0} wins!", winner);
        }
        this.endText.enabled = true;
    }
}

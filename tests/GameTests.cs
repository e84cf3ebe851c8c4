/*
 * Exercises the game through the example's Scene. Each test starts a fresh scene, drives it with
 * text commands, direct clicks or draws, and checks what Scene reads back: card heights and order,
 * sprite names, collider flags, die scales, and the indicator and end texts. Draw and AssertHand
 * are helpers shared by several tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays through the scene that the example builds.
public class GameTests
{
    private static Scene Started()
    {
        Scene scene = new Scene();
        scene.Start();
        return scene;
    }

    // Player 1 draws from the deck, then a frame lays the hand out.
    private static void Draw(Scene scene, int count)
    {
        for (int i = 0; i < count; i++)
        {
            scene.players[0].DrawCard(scene.deck);
        }
        scene.Send("Update");
    }

    private static void AssertHand(Scene scene, int player, bool open)
    {
        // An open hand means every card has its collider on and its face shown; a lowered hand
        // means both are off and CARD_WIDTH is 0.2 instead of 1.
        Assert.All(scene.Hand(player), card => Assert.Equal((open, open), (card.GetComponent<Collider2D>().enabled, Scene.Face(card) != "back")));
        Assert.Equal(open ? 1f : 0.2f, scene.players[player - 1].hand.CARD_WIDTH);
    }

    [Fact]
    public void StartDealsAndBeginsPlayerOnesTurn()
    {
        Scene scene = Started();
        List<Card> cards = scene.deck.transform.Cast<Transform>().Select(card => card.GetComponent<Card>()).ToList();
        Assert.Equal(36, cards.Count);
        Assert.All(cards.GroupBy(card => card.type), pair => Assert.Equal(2, pair.Count()));
        Assert.Equal(18, cards.Select(card => card.type).Distinct().Count());
        Assert.All(scene.CardsAt(scene.deck.transform), card => Assert.Equal("back", Scene.Face(card)));
        // The 36 cards, two of each of the 18 faces, less 3 dealt to player 1 and 2 to player 2,
        // leave 31.
        Assert.Equal(31, scene.CardsAt(scene.deck.transform).Count);
        Assert.Equal(3, scene.Hand(1).Count);
        Assert.Equal(2, scene.Hand(2).Count);
        AssertHand(scene, 1, true);
        AssertHand(scene, 2, false);
        Assert.All(scene.dice, die => Assert.InRange(int.Parse(die.text.text), 1, die.sides));
        Assert.Equal("Player 1 turn", scene.controller.indicator.text);
        Assert.False(scene.controller.endText.enabled);
    }

    [Fact]
    public void RollShowsEachNumberAndSizesTheDie()
    {
        Scene scene = Started();
        scene.Command("roll");
        foreach (Die die in scene.dice)
        {
            Assert.Equal(die.Number.ToString(), die.text.text);
            Assert.InRange(die.Number, 1, die.sides);
            // The expected scale is 1 + Number/sides - 0.5, checked to four decimals: a D20
            // showing 15 gives 1.25, and a D4 showing 1 gives 0.75.
            Assert.Equal(1 + ((float)die.Number / die.sides - 0.5f), die.transform.localScale.x, 4);
        }
    }

    [Fact]
    public void EndTurnHandsThePlayOver()
    {
        Scene scene = Started();
        scene.Command("die 5");
        scene.Command("die 6");
        int score = scene.players[0].GetScore();
        scene.Command("end");
        Assert.Equal("Player 2 turn", scene.controller.indicator.text);
        // This is player 2's two cards plus one drawn plus one per whole ten of player 1's score:
        // 23 points would give 2 + 1 + 2 = 5.
        Assert.Equal(2 + 1 + score / 10, scene.Hand(2).Count);
        AssertHand(scene, 1, false);
        AssertHand(scene, 2, true);
        scene.Command("end");
        Assert.Equal("Player 1 turn", scene.controller.indicator.text);
        // Player 1 kept three cards and draws one more; player 2 claimed no dice, so no extra card
        // comes.
        Assert.Equal(4, scene.Hand(1).Count);
        AssertHand(scene, 1, true);
        AssertHand(scene, 2, false);
    }

    [Fact]
    public void AClaimedDieScoresOnceForTheActivePlayer()
    {
        Scene scene = Started();
        Die die = scene.dice[0];
        scene.Command("die 1");
        Pile pile = scene.players[0].dicePile;
        Assert.Same(die.transform, pile.transform.Cast<Transform>().Single());
        Assert.DoesNotContain(die, scene.controller.fieldedDice);
        // The claimed die's collider is off, so the second click is refused and its points count
        // only once.
        Assert.StartsWith("Nothing there takes a click.", scene.Command("die 1"));
        Assert.Equal(die.Number + " points", pile.scoreCounter.text);
    }

    [Fact]
    public void APlayedCardLiesOnTheDiscardPile()
    {
        Scene scene = Started();
        Transform card = scene.Hand(1)[0];
        scene.Command("card 1 1");
        Assert.DoesNotContain(scene.Hand(1), other => other == card);
        Assert.Same(card, scene.CardsAt(scene.deck.discardPile).Single());
    }

    [Fact]
    public void DrawTakesTheTopAndTheLastCardBringsTheDiscardsBack()
    {
        Scene scene = Started();
        Transform top = scene.CardsAt(scene.deck.transform).Last();
        scene.Command("card 1 1");
        Transform played = scene.CardsAt(scene.deck.discardPile).Single();
        Draw(scene, 1);
        Assert.Same(top, scene.Hand(1).Last());
        // One draw plus thirty takes all 31 cards left after the deal; taking the last one is
        // expected to move the single discard back onto the draw pile.
        Draw(scene, 30);
        Assert.Same(played, scene.CardsAt(scene.deck.transform).Single());
        Assert.Empty(scene.CardsAt(scene.deck.discardPile));
    }

    [Fact]
    public void AnEmptyDrawPileTakesTheDiscardsBackBeforeGivingUp()
    {
        Scene scene = Started();
        Draw(scene, 31);
        Transform card = scene.Hand(1)[0];
        scene.Command("card 1 1");
        // Ending the turn makes player 2 draw from the empty draw pile, which has to take the
        // discard back first.
        scene.Command("end");
        Assert.Single(scene.Hand(2), other => other == card);
        Assert.Null(scene.deck.Draw());
    }

    [Fact]
    public void APlayedCardIsDiscardedOnce()
    {
        Scene scene = Started();
        Transform card = scene.Hand(1)[0];
        scene.Command("card 1 1");
        scene.Click(card.gameObject); // again, on the discard pile
        // The 31 cards left after the deal plus the one discard make 32 draws; the deck must then
        // be empty, so the second click discarded nothing.
        Draw(scene, 32);
        Assert.Null(scene.deck.Draw());
        scene.Click(card.gameObject); // back in the hand
        // Played again from the hand, the card is the one that Draw brings back, and it comes back
        // only once.
        Assert.Same(card, scene.deck.Draw().transform);
        Assert.Null(scene.deck.Draw());
    }

    [Fact]
    public void HandsAreCentredAndPilesLaidInRowsOfFour()
    {
        Scene scene = Started();
        Vector3 hand = scene.players[0].hand.transform.position;
        Assert.Equal(new[] { -1f, 0f, 1f }, scene.Hand(1).Select(card => card.position.x - hand.x));
        for (int i = 1; i <= 5; i++)
        {
            scene.Command("die " + i);
        }
        Vector3 pile = scene.players[0].dicePile.transform.position;
        // These are offsets from the pile: four dice in a row one unit apart, with the fifth one
        // unit below the first.
        Assert.Equal(new[] { (0f, 0f), (1f, 0f), (2f, 0f), (3f, 0f), (0f, -1f) }, scene.dice.Take(5).Select(die => (die.transform.position.x - pile.x, die.transform.position.y - pile.y)));
    }

    [Fact]
    public void TheLastDieEndsTheGame()
    {
        Scene tie = new Scene();
        foreach (Die die in tie.dice)
        {
            // Setting sides before Start means every die can show only 1, so each player claims
            // three dice for 3 points and the game ties.
            die.sides = 1;
        }
        tie.Start();
        foreach (string command in new[] { "die 1", "die 2", "die 3", "end", "die 4", "die 5", "die 6" })
        {
            tie.Command(command);
        }
        Assert.True(tie.controller.endText.enabled);
        Assert.Equal("Tie!", tie.controller.endText.text);

        Scene won = Started();
        // Player 1 ends the turn at once, so player 2 claims all six dice, and only the sixth
        // brings up the end text.
        won.Command("end");
        for (int i = 1; i <= 5; i++)
        {
            won.Command("die " + i);
        }
        Assert.False(won.controller.endText.enabled);
        Assert.EndsWith("Player 2 wins!\n\n", won.Command("die 6"));
    }

    [Fact]
    public void AClickOnTheLoweredHandReachesNothing()
    {
        Scene scene = Started();
        Transform card = scene.Hand(2)[0];
        // Player 2's hand is lowered during player 1's turn, so the click is refused and no card
        // moves.
        Assert.StartsWith("Nothing there takes a click.", scene.Command("card 2 1"));
        Assert.Same(card, scene.Hand(2)[0]);
        Assert.Empty(scene.CardsAt(scene.deck.discardPile));
    }
}

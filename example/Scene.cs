// Does the Unity engine's part for the scripts in src/: builds the scene that the editor would hold,
// sends the scripts their messages in Unity's order, passes clicks to them and reads the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// Stands in for the engine around the game scripts: the constructor makes every object through
/// Place, which records them in creation order, and wires up the controller, deck, card prefab, two
/// players and six dice. Start and each accepted Command send messages to the recorded objects in
/// that order, then describe the screen. The screen and the card queries read only what the scripts
/// leave behind: cards are found among the deck's children by their height, and dice by their text
/// components.
/// </summary>
public class Scene
{
    private const string USAGE = "Commands: roll, end, die N (1 to 6), card P N (the Nth card from the left in player P's hand), quit\n";

    /// <summary>
    /// Only objects made by Place are listed here, so the card prefab and any card cloned from it
    /// never get Awake, Start or Update from this class.
    /// </summary>
    private readonly List<GameObject> objects = new List<GameObject>();

    public readonly Controller controller;

    public readonly Deck deck;

    public readonly Player[] players = new Player[2];

    public readonly Die[] dice = new Die[6];

    public Scene()
    {
        // Hands, piles, draw pile and discard pile each lie at their own height.
        this.controller = this.Place("Controller", 0, 0).AddComponent<Controller>();
        this.controller.indicator = this.Place("Indicator", 0, 9).AddComponent<TextMeshProUGUI>();
        this.controller.endText = this.Place("End text", 0, 8).AddComponent<TextMeshProUGUI>();
        this.controller.deck = this.deck = this.Place("Deck", -12, 2).AddComponent<Deck>();
        this.deck.discardPile = this.Place("Discard pile", 12, -2).transform;
        this.deck.cardOffset = 0.01f;
        GameObject cardPrefab = new GameObject("Card");
        Card card = cardPrefab.AddComponent<Card>();
        card.spriteRenderer = cardPrefab.AddComponent<SpriteRenderer>();
        cardPrefab.AddComponent<BoxCollider2D>();
        // Blank placeholders named after the cards they stand for, in Card's order.
        card.images = new[] { "BLACK", "RED" }.SelectMany(colour => Enumerable.Range(2, 9).Select(number => new Sprite { name = number + " " + colour })).ToArray();
        card.backImage = new Sprite { name = "back" };
        this.deck.cardPrefab = cardPrefab;
        for (int p = 0; p < 2; p++)
        {
            // Player 1 lies below the middle and player 2 above it: hand 1 is at y -6 and pile 1
            // at y -4; hand 2 is at y 6 and pile 2 at y 4.
            int side = p == 0 ? -1 : 1;
            Player player = this.players[p] = this.Place("Player " + (p + 1), 0, 0).AddComponent<Player>();
            player.controller = this.controller;
            player.playerNumber = p + 1;
            player.hand = this.Place("Hand " + (p + 1), 0, 6 * side).AddComponent<Hand>();
            player.dicePile = this.Place("Pile " + (p + 1), -12, 4 * side).AddComponent<Pile>();
            player.dicePile.scoreCounter = player.dicePile.gameObject.AddComponent<TextMeshProUGUI>();
            player.anim = player.gameObject.AddComponent<Animator>();
        }
        this.controller.player1 = this.players[0];
        this.controller.player2 = this.players[1];
        this.controller.fieldedDice = new List<Die>();
        int[] sides = { 4, 6, 8, 10, 12, 20 };
        for (int i = 0; i < sides.Length; i++)
        {
            // With x = 2i - 5 the dice lie two units apart, from the D4 at -5 to the D20 at 5; the
            // die command counts in this array order, so die 1 is the D4.
            Die die = this.dice[i] = this.Place("D" + sides[i], 2 * i - 5, 0).AddComponent<Die>();
            die.sides = sides[i];
            die.text = die.gameObject.AddComponent<TextMeshProUGUI>();
            die.scaleFactor = 1;
            die.gameObject.AddComponent<BoxCollider2D>();
            die.clickDie.AddListener(this.controller.OnClickDie);
            this.controller.fieldedDice.Add(die);
        }
    }

    private GameObject Place(string name, float x, float y)
    {
        GameObject place = new GameObject(name);
        place.transform.position = new Vector3(x, y, 0);
        this.objects.Add(place);
        return place;
    }

    // Awake and OnEnable to each object, then Start to each, then the first frame.
    public string Start()
    {
        foreach (GameObject item in this.objects)
        {
            item.SendMessage("Awake");
            item.SendMessage("OnEnable");
        }
        // Start goes out only after every object has had Awake and OnEnable, so a script's Start
        // can use what another script set up in Awake.
        this.Send("Start");
        this.Send("Update");
        return this.Screen();
    }

    public void Send(string message)
    {
        foreach (GameObject item in this.objects)
        {
            item.SendMessage(message);
        }
    }

    // A click reaches OnMouseDown only through an enabled collider.
    public string Click(GameObject target)
    {
        if (!target.GetComponent<Collider2D>().enabled)
        {
            return "Nothing there takes a click.\n";
        }
        target.SendMessage("OnMouseDown");
        return "";
    }

    // Runs one command and one frame, and gives what is said and what the screen shows.
    public string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The hand is looked up only for card P N with P 1 or 2; otherwise it stays empty, so the
        // last test below gets a most of 0 and falls to USAGE, as card 3 1 does.
        List<Transform> hand = words.Length == 3 && words[0] == "card" && Number(words[1], 2) > 0 ? this.Hand(Number(words[1], 2)) : new List<Transform>();
        string said;
        if (words.Length == 1 && words[0] == "roll")
        {
            this.controller.Reroll();
            said = "";
        }
        else if (words.Length == 1 && words[0] == "end")
        {
            this.controller.OnEndTurn();
            said = "";
        }
        else if (words.Length == 2 && words[0] == "die" && Number(words[1], this.dice.Length) > 0)
        {
            said = this.Click(this.dice[Number(words[1], this.dice.Length) - 1].gameObject);
        }
        else if (Number(words.ElementAtOrDefault(2), hand.Count) > 0)
        {
            said = this.Click(hand[Number(words[2], hand.Count) - 1].gameObject);
        }
        else
        {
            // An unknown command returns before Update, so it runs no frame.
            return USAGE;
        }
        this.Send("Update");
        return said + this.Screen();
    }

    // The number that a word gives, from 1 to most, or else 0.
    private static int Number(string word, int most)
    {
        // A failed parse leaves number at 0, which the range check also turns away: Number("x", 6)
        // and Number("7", 6) both give 0, and Number("3", 6) gives 3.
        int.TryParse(word, out int number);
        return number >= 1 && number <= most ? number : 0;
    }

    // The cards that lie at the height of a place, from left to right: the last one is on top.
    public List<Transform> CardsAt(Transform place)
    {
        // Heights are compared exactly, and only the deck's own children are searched, so a card
        // counts for a place only when its y equals the place's y.
        return this.deck.transform.Cast<Transform>().Where(card => card.position.y == place.position.y).OrderBy(card => card.position.x).ToList();
    }

    public List<Transform> Hand(int player)
    {
        return this.CardsAt(this.players[player - 1].hand.transform);
    }

    public static string Face(Transform card)
    {
        // This is the placeholder's name, such as 7 RED, or back while the back image is shown.
        return card.GetComponent<SpriteRenderer>().sprite.name;
    }

    private static string Dice(IEnumerable<Component> dice)
    {
        return string.Join(", ", dice.Select(die => die.gameObject.name + " " + die.GetComponent<TextMeshProUGUI>().text));
    }

    private string Screen()
    {
        StringBuilder screen = new StringBuilder(this.controller.indicator.text + "\n");
        foreach (Player player in this.players)
        {
            screen.AppendLine(player.gameObject.name + " hand: " + string.Join(", ", this.CardsAt(player.hand.transform).Select(Face)));
            screen.AppendLine(player.gameObject.name + " pile: " + Dice(player.dicePile.transform.Cast<Transform>()) + " (" + player.dicePile.scoreCounter.text + ")");
        }
        screen.AppendLine("Field: " + Dice(this.controller.fieldedDice));
        List<Transform> discard = this.CardsAt(this.deck.discardPile);
        // The draw pile is the cards at the deck's own height, y 2, and the discard pile is those
        // at y -2; the top discard is the rightmost one.
        screen.AppendLine("Draw pile: " + this.CardsAt(this.deck.transform).Count + " cards; discard pile: " + discard.Count + " cards" + (discard.Count > 0 ? ", top " + Face(discard.Last()) : ""));
        if (this.controller.endText.enabled)
        {
            screen.AppendLine(this.controller.endText.text);
        }
        // The closing blank line makes every screen end in two newlines, which the game-end test
        // matches.
        return screen.AppendLine().ToString();
    }
}

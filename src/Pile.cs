/*
 * Collects the dice a player takes and places them in a grid every frame. It keeps a running total
 * of their values, which is shown on scoreCounter.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Pile : MonoBehaviour
{
    private List<Die> dice = new List<Die>();

    public float DIE_WIDTH = 1.0f;

    // DON'T USE STATIC VAR FOR PERSONAL CONSTANTS
    // YOU COULD MAKE A STATIC CLASS
    public int columns = 4;

    private int score;

    public TextMeshProUGUI scoreCounter;

    void Update()
    {
        Vector3 basis = this.transform.position;
        for (int i = 0; i < this.dice.Count; i++)
        {
            Vector3 current = basis + Vector3.right * ((i % columns) * DIE_WIDTH);
            // Every die at index columns or beyond is moved down by one DIE_WIDTH; with 4 columns,
            // indices 4 and 9 both get that same single shift.
            if (i > this.columns - 1)
            {
                current += Vector3.down * DIE_WIDTH;
            }
            this.dice[i].transform.position = current;
        }
        scoreCounter.text = score.ToString() + " points";
    }

    public void AddDie(Die die)
    {
        this.dice.Add(die);
        // Setting transform.parent keeps the world scale by changing localScale, so restoring the
        // saved value lets the pile's own scale apply to the die.
        Vector3 scale = die.transform.localScale;
        die.transform.parent = this.transform;
        die.transform.localScale = scale;
        // The value is read once, when the die is added.
        this.score += die.Number;
    }

    public int Score
    {
        // ACCESSOR - only get is allowed, not set
        get
        {
            return this.score;
        }
    }
}

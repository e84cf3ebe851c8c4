/*
 * Shows one playing card as a sprite. SetCard finds the type string in a fixed table and takes the
 * sprite at the same index from images, so images must follow that table's order. ShowFace
 * switches between that face and backImage, and a mouse click raises clickCard with the card
 * itself.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class CardEvent : UnityEvent<Card>
{
}

public class Card : MonoBehaviour
{
    private static string[] CARD = new string[]
    {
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
        "10 RED"
    };

    public CardEvent clickCard;

    public SpriteRenderer spriteRenderer;

    public Sprite[] images;

    private Sprite image;

    public Sprite backImage;

    public string type;

    public void SetCard(string type)
    {
        // If the type is not in the table, nothing changes; for example "10 RED" is at index 17,
        // so images needs at least 18 entries.
        for (int i = 0; i < CARD.Length; i++)
        {
            if (CARD[i].Equals(type))
            {
                this.spriteRenderer.sprite = this.images[i];
                this.image = this.images[i];
                this.type = type;
                break;
            }
        }
    }

    /// <summary>
    /// Clicks only arrive while the card's collider is enabled, and Hand.EnableCards switches that
    /// collider on and off.
    /// </summary>
    private void OnMouseDown()
    {
        Debug.Log(string.Format("Clicked {0}", this.type));
        this.clickCard.Invoke(this);
    }

    public void ShowFace(bool show)
    {
        if (show)
        {
            this.spriteRenderer.sprite = this.image;
        }
        else
        {
            this.spriteRenderer.sprite = this.backImage;
        }
    }
}

/*
 * A clickable numbered die. Roll fixes the final value at once, then a coroutine shows random
 * faces for about a second before it shows that value and resizes the die by it. A click raises
 * clickDie with the die, and Number gives the rolled value, which Pile adds to its score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TMPro;

[System.Serializable]
public class DieEvent : UnityEvent<Die>
{
}

public class Die : MonoBehaviour
{
    public DieEvent clickDie;

    public int sides;

    public TextMeshProUGUI text;

    private float baseScale;

    public float scaleFactor;

    private int number;

    void OnEnable()
    {
        // The x scale at enable time is the base that every later resize works from.
        this.baseScale = this.transform.localScale.x;
    }

    public void Roll()
    {
        // The integer Random.Range excludes its upper bound, so the result runs from 1 to sides.
        this.number = Random.Range(1, this.sides + 1);
        StartCoroutine(RollAnim(1.0f));
    }

    private IEnumerator RollAnim(float duration)
    {
        this.transform.localScale = new Vector3(this.baseScale, this.baseScale, 1);

        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            int currentNumber = Random.Range(1, this.sides + 1);
            this.text.text = currentNumber.ToString();
            yield return new WaitForFixedUpdate();
        }

        this.text.text = this.number.ToString();
        // Worked example with sides 6 and scaleFactor 0.5: a 6 gives base × 1.25, a 3 gives base,
        // and a 1 gives about base × 0.83.
        float scale = baseScale + baseScale * this.scaleFactor * -(0.5f - (float)this.number / this.sides);
        this.transform.localScale = new Vector3(scale, scale, 1);
    }

    public int Number
    {
        get
        {
            return this.number;
        }
    }

    private void OnMouseDown()
    {
        Debug.Log(string.Format("Clicked D{0} with {1}", this.sides, this.number));
        this.clickDie.Invoke(this);
    }
}

/*
 * Counts a value down from 30 by one step every OnePercentTime seconds. It shows the value as two
 * digits, each made of seven MeshRenderer pieces, and raises onDeath once the count drops below
 * zero. Start derives a full and a faded shade of NumberColor and launches the UpdatePercentage
 * coroutine. The coroutine owns the shared percentage field: each step it decrements the field,
 * calls UpdateNumber to repaint both digits from it, then waits. UpdateNumber splits the value
 * into tens and units and gives every piece of FirstNumber and SecondNumber either the lit or the
 * faded shade, following a fixed pattern per digit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Battery : MonoBehaviour
{
    /// <summary>
    /// Pieces of the tens digit. UpdateNumber writes indices 0 to 6, so this list needs at least
    /// seven entries. They must be in the same piece order as SecondNumber, because both switches
    /// use identical patterns.
    /// </summary>
    [SerializeField]
    List<GameObject> FirstNumber;
    [SerializeField]
    List<GameObject> SecondNumber;
    /// <summary>
    /// Seconds between steps. With the start value of 30 the coroutine waits 31 times, so onDeath
    /// fires about 31 × OnePercentTime seconds after Start.
    /// </summary>
    [SerializeField]
    float OnePercentTime;
    /// <summary>
    /// Base tint for the pieces. Only its red, green and blue are used; Start replaces its alpha
    /// with 1.0 or 0.3.
    /// </summary>
    [SerializeField]
    Color NumberColor;

    /// <summary>
    /// Built once in Start from NumberColor, so a later change to NumberColor does not reach the
    /// digits.
    /// </summary>
    Color on;
    Color off;
    /// <summary>
    /// Current value. It is private and not serialized, so it always starts at 30 and only
    /// UpdatePercentage changes it.
    /// </summary>
    int percentage = 30;

    // Use this for initialization
    void Start()
    {
        // The lit and unlit shades share the RGB of NumberColor and differ only in alpha, 1.0
        // against 0.3, so an unlit piece is drawn faded rather than in another colour.
        on = new Color(NumberColor.r, NumberColor.g, NumberColor.b, 1.0f);
        off = new Color(NumberColor.r, NumberColor.g, NumberColor.b, 0.3f);
        // Must come after on and off are set. The coroutine's first step runs at once inside
        // StartCoroutine and already paints the digits with them.
        StartCoroutine(UpdatePercentage());
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Decrements before painting, so the first value shown is 29, not 30. Trace of the end: at 0
    /// the loop runs once more, drops the value to -1, repaints, waits, then sees -1 &lt; 0 and
    /// leaves the loop.
    /// </summary>
    IEnumerator UpdatePercentage()
    {
        while (percentage >= 0)
        {
            percentage--;
            // Painting comes right after the decrement and before the wait, so each value stays on
            // screen for one OnePercentTime interval.
            UpdateNumber();
            yield return new WaitForSeconds(OnePercentTime);
        }
        // Reached once, after the value has gone negative. The event is invoked without a null
        // check, so a handler must be attached by then, as Death does in its Start.
        onDeath(this, EventArgs.Empty);
    }

    //Le truc a chier
    void UpdateNumber()
    {
        // Integer division gives the tens digit: 29 / 10 = 2 and 9 / 10 = 0. C# truncates toward
        // zero, so the final -1 / 10 is also 0. Starting from 30, only cases 2, 1 and 0 are
        // reached; the other cases serve values this start never produces.
        switch (percentage / 10)
        {
            // Each case writes all seven entries, with either on or off, so no piece keeps its
            // colour from the previous digit.
            case 0:
                FirstNumber[0].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[1].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[2].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[3].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[4].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[5].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            // Lights only indices 4 and 6, the fewest of any pattern.
            case 1:
                FirstNumber[0].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[1].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[2].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[3].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[4].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[5].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            case 2:
                FirstNumber[0].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[1].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[2].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[3].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[4].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[5].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            case 3:
                FirstNumber[0].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[1].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[2].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[3].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[4].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[5].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            case 4:
                FirstNumber[0].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[1].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[2].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[3].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[4].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[5].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            // Equal to case 9 with index 6 also turned off.
            case 5:
                FirstNumber[0].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[1].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[2].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[3].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[4].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[5].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[6].GetComponent<MeshRenderer>().material.color = off;
                break;

            case 6:
                FirstNumber[0].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[1].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[2].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[3].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[4].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[5].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[6].GetComponent<MeshRenderer>().material.color = off;
                break;

            case 7:
                FirstNumber[0].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[1].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[2].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[3].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[4].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[5].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            // The only pattern that lights all seven pieces. Cases 0, 6 and 9 each differ from it
            // in exactly one index: 1, 6 and 3 respectively.
            case 8:
                FirstNumber[0].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[1].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[2].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[3].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[4].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[5].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            case 9:
                FirstNumber[0].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[1].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[2].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[3].GetComponent<MeshRenderer>().material.color = off;
                FirstNumber[4].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[5].GetComponent<MeshRenderer>().material.color = on;
                FirstNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;
        }



        // The remainder gives the units digit: 29 % 10 = 9. For the final value -1 the remainder
        // is -1, which matches no case, so SecondNumber keeps the pattern painted for 0.
        switch (percentage % 10)
        {
            // This table repeats the tens table entry for entry. A change to one digit's pattern
            // has to be made in both switches to keep the two digits alike.
            case 0:
                SecondNumber[0].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[1].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[2].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[3].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[4].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[5].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            case 1:
                SecondNumber[0].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[1].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[2].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[3].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[4].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[5].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            case 2:
                SecondNumber[0].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[1].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[2].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[3].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[4].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[5].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[6].GetComponent<MeshRenderer>().material.color = on;

                break;

            case 3:
                SecondNumber[0].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[1].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[2].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[3].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[4].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[5].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            case 4:
                SecondNumber[0].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[1].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[2].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[3].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[4].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[5].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            case 5:
                SecondNumber[0].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[1].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[2].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[3].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[4].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[5].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[6].GetComponent<MeshRenderer>().material.color = off;
                break;

            case 6:
                SecondNumber[0].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[1].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[2].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[3].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[4].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[5].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[6].GetComponent<MeshRenderer>().material.color = off;
                break;

            case 7:
                SecondNumber[0].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[1].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[2].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[3].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[4].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[5].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            case 8:
                SecondNumber[0].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[1].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[2].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[3].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[4].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[5].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

            case 9:
                SecondNumber[0].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[1].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[2].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[3].GetComponent<MeshRenderer>().material.color = off;
                SecondNumber[4].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[5].GetComponent<MeshRenderer>().material.color = on;
                SecondNumber[6].GetComponent<MeshRenderer>().material.color = on;
                break;

        }

    }

    /// <summary>
    /// Handlers receive the Battery as sender and EventArgs.Empty. Death uses this event to trigger
    /// its Explode.
    /// </summary>
    public delegate void OnDeath(object sender, EventArgs args);
    public event OnDeath onDeath;
}

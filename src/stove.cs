using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Holds the firewood count. A coroutine adds heat to the room and burns one piece per cycle while
/// the stove has fuel.
/// </summary>
public class stove : MonoBehaviour
{
    // We declare variables
    public int maxSize;
    public int amountIn; // amount of firewood in the stove
    private roomTemperature roomTemp;
    public IEnumerator coroutineHeat;

    public Outline stoveOutline;
    public GameObject saunaSmoke;

    AudioSource ac;

    // At the start of the game
    void Start()
    {
        amountIn = 0; // Amount is set to 0
        maxSize = 5; // Max amount of firewood we can put into stove is set to 5 default
        // Needs a scene object named "roomController" with a roomTemperature component, or the
        // heat coroutine fails when it writes the temperature.
        roomTemp = GameObject.Find("roomController").GetComponent<roomTemperature>(); // We take the object from script

        // We take the outline of the stove (to highlight it)
        stoveOutline = GetComponent<Outline>();

        // We start our coroutine, which heats up the room by default and decreases our amount of firewood in the stove
        coroutineHeat = HeatUpRoom();
        // The coroutine is kept in a field so it can be passed to StopCoroutine later.
        StartCoroutine(coroutineHeat);

        // We disable the stove outline
        stoveOutline.enabled = false;

        ac = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        amountIn = Mathf.Clamp(amountIn, 0, maxSize); // We clamp the amount of firewood (so it doesnt ever go into negative numbers or more than 5)



        // Testing Key for increasing and decreasing fuel
        if (Input.GetKeyDown(KeyCode.Space))
        {
            increaseAmount();
        }

        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            amountIn--;
        }

        // If amount is more than 0, we enable smoke particles on stove
        // Otherwise, we disable their display
        if (amountIn > 0 ) { saunaSmoke.SetActive(true); }
        if (amountIn == 0) { saunaSmoke.SetActive(false); }

        // If the stove is turned on, we increase volume of sound up to sertain amount
        if (amountIn > 0 && ac.volume != 1.25f)
        {
            ac.volume += 0.001f;
        } // Otherwise we decrease it back to 0
        if (amountIn == 0 && ac.volume != 0)
        {
            ac.volume -= 0.01f;
        }
    }

    /// <summary>
    /// There is no cap here, so a sixth piece is pulled back to 5 by the clamp in the next Update.
    /// </summary>
    public void increaseAmount()
    {
        amountIn++;
    }

    public IEnumerator HeatUpRoom()
    {
        while (true) 
            {
                float delay = UnityEngine.Random.Range(3, 5); // We decide the delay by random choice between 3 to 5 seconds
                yield return new WaitForSeconds(delay); // We wait for that amount of time

                // For example, 5 pieces add Round(28.75) = 29 degrees, 1 piece adds 6, and an
                // empty stove adds 0.
                roomTemp.temperature += Mathf.Round(amountIn * 5.75f);


                // If amount of firewood inside stove is more than 0 -> Decrease amount after a random delay between 4 to 5 seconds
                // Done in a second timer, as it starts firewood check even after it's set to 0
                if (amountIn > 0)
                {
                    float firewoodDelay = UnityEngine.Random.Range(4, 5);
                    yield return new WaitForSeconds(firewoodDelay);
                    // Heat for this cycle is applied before the burn, so a full stove of 5 lasts
                    // five cycles unless it is refilled.
                    amountIn--;
                }
            }
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the room temperature and cools it on its own timer. The stove's coroutine adds heat
/// separately.
/// </summary>
public class roomTemperature : MonoBehaviour
{
    // We declare variables
    public float temperature;
    public Text temperatureCounter;
    private stove stoveObject;

    public IEnumerator coroutineCool;


    // At the start of the game
    void Start()
    {
        initializeComponents();
        // The room starts at 0. GameController ends the game above 150 or below -50.
        setRoomTemperature(0);
        // The coroutine is kept in a field so it can be stopped later.
        coroutineCool = CoolDownRoom();
        StartCoroutine(coroutineCool);
    }

    // We initialize our components of thermometer
    void initializeComponents()
    {
        if (!temperatureCounter) // If we didnt assign thermometer in the script
            temperatureCounter = GameObject.Find("temperatureCounter").GetComponent<Text>(); // Then we assign it by code

        if (!stoveObject) // If we didn't assign stove in the script
            stoveObject = GameObject.Find("stove").GetComponent<stove>(); // Then we assign it by code
    }

    // A function to set the temperature
    void setRoomTemperature(float value){
        temperature = value;
    }

    // Coroutine for cooling down the room
    // This function works together with the one in the stove script
    public IEnumerator CoolDownRoom()
    {
        // This timer runs independently of the stove's heat timer, so heating and cooling cycles
        // do not line up.
        while (true)
        {
            float delay = UnityEngine.Random.Range(3, 5); // We decide the delay by random choice between 3 to 5 seconds
            yield return new WaitForSeconds(delay); // We wait for that amount of time


            // If there's no firewood in the stove, we decrease room temperature
            // by random value between 5 to 8 degrees Celsius
            // This value is "higher" than the one in stove script to create a balance
            // So the stove wouldn't be doing nothing, when there's amount of firewood left inside it
            if (stoveObject.amountIn == 0)
            {
                // An empty stove loses 5 to 8 whole degrees per cycle.
                temperature -= Mathf.Round(UnityEngine.Random.Range(5f, 8f));

            }
            // Otherwise, we decrease room temperature to sertain degrees
            // So it would decrease after X seconds dependent purely on timer, and also
            // a little bit by decreasing amount of firewood from stove
            else
            {
                // With fuel the loss is 2 to 5 degrees, so even one piece (+6 per stove cycle)
                // roughly outweighs it.
                temperature -= Mathf.Round(UnityEngine.Random.Range(2f, 5f));
            }
        }

    }

}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the stove as "amount / max" text, for example "3 / 5".
/// </summary>
public class stoveCounter : MonoBehaviour
{
    // We declare variables
    public stove stoveObject;
    public Text counter;


    // At the start of the game
    void Start()
    {
        // Falls back to the scene object named "stove" when nothing is set in the inspector.
        if (!stoveObject) // If we didnt assign stove object in the script
            stoveObject = GameObject.Find("stove").GetComponent<stove>(); // Then assign it by code

        if (!counter) // If we didnt assign object with text in the script
            counter = GetComponent<Text>(); // Then assign it by code
    }

    // Update is called once per frame
    void Update()
    {
        // We change the text, every frame, to a certain amount of current firewood in stove, out of max amount in stove
        counter.text = getStoveContents().ToString() + " / " + getStoveLimit().ToString();
    }

    // Taking amount of firewood in stove from script

    int getStoveContents()
    {
        // Read every frame, so the text follows burns and key presses without any event.
        return stoveObject.amountIn;
    }

    // Taking max amount of firewood in stove from script

    int getStoveLimit()
    {
        // stove overwrites maxSize with 5 in its Start.
        return stoveObject.maxSize;
    }
}

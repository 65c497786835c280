using UnityEngine;

/// <summary>
/// Light intensity is amountIn / 1.5, so 5 pieces give about 3.33 and an empty stove gives 0.
/// </summary>
public class stoveLight : MonoBehaviour
{
    Light stovePointlight;
    stove stoveObject;

    // At the start of the game
    private void Start()
    {
        if (!stoveObject) // If we didnt assign stove in the script
            stoveObject = GameObject.Find("stove").GetComponent<stove>(); // We assign it by code

        if (!stovePointlight) // If we didnt assign pointlight in the script
            stovePointlight = GetComponent<Light>(); // We assign it by code
    }

    // Update is called once per frame
    void Update()
    {
        // We change light intesity of stove's pointlight, depending on the amount of firewood in stove
        stovePointlight.intensity = stoveObject.amountIn / 1.5f;
    }
}

using UnityEngine;
using UnityEngine.UI;

// Very similar script to stoveCounter file
public class temperatureCounter : MonoBehaviour
{
    roomTemperature room;
    Text counter;


    void Start()
    {
        counter = GetComponent<Text>();
        room = GameObject.Find("roomController").GetComponent<roomTemperature>();
    }

    // We update how our room temperature text is displayed
    void Update()
    {
        // Needs the "roomController" object. The float prints as is, for example "Temperature: 29
        // C".
        counter.text = "Temperature: " + room.temperature + " C";
    }
}

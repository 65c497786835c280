using UnityEngine;

/// <summary>
/// Handles pause, the two death screens, and the fire effect, all based on room temperature.
/// </summary>
public class GameController : MonoBehaviour
{
    // We declare variables
    public GameObject pausedScreen;
    public GameObject burntToDeath;
    public GameObject frozeToDeath;
    public roomTemperature roomTemp;
    public GameObject fire;



    void Start()
    {
        // We set up the UI pause screen
        pausedScreen.SetActive(false);
        Cursor.visible = true;
    }

    // Update is called once per frame
    void Update()
    {
        // If escape is pressed, we stop the game and show the pause screen, or resume it again
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Exactly 1 counts as running, and any other time scale is treated as paused.
            if (Time.timeScale == 1)
            {
                Time.timeScale = 0f;
                pausedScreen.SetActive(true);
                Cursor.visible = false;
            } else
            {
                Time.timeScale = 1f;
                pausedScreen.SetActive(false);
                Cursor.visible = true;
            }
        }

        // When temperature gets too high, we stop the game and display UI death screen from being "burnt"
        if (roomTemp.temperature > 150)
        {
            burntToDeath.SetActive(true);
            // With timeScale 0, the scaled WaitForSeconds in the heat and cool coroutines stop, so
            // the temperature stops changing.
            Time.timeScale = 0f;
        }

        // When temperature gets too low, we stop the game and display UI death screen from being "frozen"
        if (roomTemp.temperature < -50)
        {
            frozeToDeath.SetActive(true);
            Time.timeScale = 0f;
        }


        // When room temperature reaches a certain limit, we display fire lamp around the stove
        if (roomTemp.temperature > 120)
        {
            // Fire shows above 120 as a warning before the 150 limit.
            fire.SetActive(true);
        } else
        {
            fire.SetActive(false);
        }
    }
}

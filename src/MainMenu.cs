using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu buttons: start with an animation, the about panel, and quit.
/// </summary>
public class MainMenu : MonoBehaviour
{
    // We declare variables
    public Animator menuAnim;
    IEnumerator coroutine;
    public GameObject aboutScreen;
    public GameObject[] otherButtons;

    // At the start of the main menu
    void Start()
    {
        // We script our animation state to be false at the start
        menuAnim.SetBool("StartGame", false);
    }

    // Quits the game application
    public void QuitGame()
    {
        Application.Quit();
    }

    // Changes the animation state to true, so our animator takes us to different animation part
    public void StartGame()
    {
        // "StartGame" must match a bool parameter in the menu animator.
        menuAnim.SetBool("StartGame", true);
        // We also disable all other buttons
        for (int i = 0; i < otherButtons.Length; i++)
        {
            // The buttons are hidden so start or about cannot be pressed during the transition.
            otherButtons[i].SetActive(false);
        }
        coroutine = LoadScene();
        StartCoroutine(coroutine);
    }

    // Restarts our scene
    public void Restart()
    {
        Time.timeScale = 1f; // We let time run again, since the pause and death screens stop it
        // Single mode unloads every loaded scene, including one added additively, before loading
        // this one.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); // We do .. buildindex which is identification number for our main scene
    }

    // Used to change scene to our main game after first animation
    public IEnumerator LoadScene()
    {
        // The 0.75 s wait is scaled time, giving the start animation time to play before the load.
        yield return new WaitForSeconds(0.75f);
        // Additive mode keeps the menu scene loaded next to "Main".
        SceneManager.LoadScene("Main", LoadSceneMode.Additive); // We load additive scene, that is on top of main menu scene
        // This way, we can unload main menu after
    }

    // Changes our UI to show that we want to go into about tab
    public void AboutScreen()
    {
        // We disable other buttons
        for (int i = 0; i < otherButtons.Length; i++)
        {
            otherButtons[i].SetActive(false);
        }
        // We display about menu
        aboutScreen.SetActive(true);
    }

    // Changes our UI to exit about tab
    public void ExitAbout()
    {
        // We enable all our other buttons
        for (int i = 0; i < otherButtons.Length; i++)
        {
            // Re-enables every entry of otherButtons, including any that were hidden before the
            // about panel opened.
            otherButtons[i].SetActive(true);
        }
        // We disable about menu
        aboutScreen.SetActive(false);
    }
}

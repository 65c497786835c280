/*
 * Drives the game through Program's Run commands, one frame of 1/60 s at a time, and reads the
 * result back from objects found by the names BuildMenu and BuildMain give them. The constructor
 * calls Start, which clears every object and loads a fresh Menu scene, so each test starts in the
 * menu. Most tests first call Play to reach the Main scene, then use Press or Run and check the
 * room, the stove, the camera or which screens show. Input, Time and Application keep static state
 * that Start resets only partly: it sets timeScale back to 1 but leaves hasQuit alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

// We play each job through the scenes and commands of the example, one frame of 1/60 s at a time
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs Start once before every case.
    /// </summary>
    public GameTests() => Start();

    /// <summary>
    /// GameObject.Find gives null for a missing or inactive name, so use this only on objects that
    /// are known to show; Showing is the check for presence.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static bool Showing(string name) => GameObject.Find(name) != null;
    static string Text(string name) => Find<Text>(name).text;
    static roomTemperature Room => Find<roomTemperature>("roomController");
    static stove Stove => Find<stove>("stove");

    /// <summary>
    /// The button takes one frame and the wait takes 60 more; by then the first test has the stove
    /// showing and the menu animation gone.
    /// </summary>
    static void Play()
    {
        Run("button Start");
        Run("wait 1");
    }

    /// <summary>
    /// Each press is one frame held and one frame released, so pressing again counts as a new
    /// key-down.
    /// </summary>
    static void Press(string key, int times)
    {
        for (int i = 0; i < times; i++)
            Run("press " + key);
    }

    [Fact]
    public void StartLoadsMainBesideTheMenuAndTheAnimationEnds()
    {
        Run("button Start");
        Assert.True(Find<Animator>("MenuAnimation").GetBool("StartGame"));
        Assert.False(Showing("Start") || Showing("About") || Showing("Quit"));
        // After the button's frame, 0.7 s is 42 frames and the stove is not there yet; the next
        // 0.1 s adds 6 frames, and by then it is.
        Run("wait 0.7");
        Assert.False(Showing("stove"));
        Run("wait 0.1");
        Assert.True(Showing("stove") && Showing("Menu"));
        Run("wait 0.2");
        Assert.False(Showing("MenuAnimation"));
    }

    [Fact]
    public void AboutShowsThePanelAndBackHidesIt()
    {
        Run("button About");
        Assert.True(Showing("AboutScreen"));
        Assert.False(Showing("Start") || Showing("About") || Showing("Quit"));
        Run("button Back");
        Assert.False(Showing("AboutScreen"));
        Assert.True(Showing("Start") && Showing("About") && Showing("Quit"));
    }

    [Fact]
    public void QuitEndsTheApplication()
    {
        Run("button Quit");
        Assert.True(Application.hasQuit);
        // Start never clears hasQuit, so the test resets it for the tests that run after it.
        Application.hasQuit = false;
    }

    [Fact]
    public void RestartFromThePauseScreenShowsTheMenuAndStartWorksAgain()
    {
        Play();
        Run("press Escape");
        Run("button Restart");
        Assert.False(Showing("stove"));
        Assert.True(Showing("Start"));
        Play();
        Assert.True(Showing("stove"));
    }

    [Fact]
    public void CameraPansAndZooms()
    {
        Play();
        Run("hold D 0.4");
        // Holding D for 0.4 s is 24 frames, and the expected move from 0.25 to 1.25 means the
        // camera pans 2.5 units a second.
        Assert.Equal(1.25, Camera.main.transform.position.x, 2);
        Run("hold A 0.4");
        Assert.Equal(0.25, Camera.main.transform.position.x, 2);
        Run("scroll 1");
        // A scroll of 1 narrows the field of view by one degree, from 60 to 59.
        Assert.Equal(59, Camera.main.fieldOfView);
        Run("scroll -1");
        Assert.Equal(60, Camera.main.fieldOfView);
    }

    [Fact]
    public void CameraStaysWithinItsBoundsAndRange()
    {
        Play();
        // We clamp before we move, so the camera ends a frame's step past a bound
        Run("hold D 3");
        // The 0.05 of slack covers the one step past the bound, which at 2.5 units a second is 2.5
        // / 60, about 0.042.
        Assert.InRange(Camera.main.transform.position.x, 4f, 4.05f);
        Run("hold A 5");
        Assert.InRange(Camera.main.transform.position.x, -2.05f, -2f);
        for (int i = 0; i < 12; i++)
            Run("scroll 1");
        // Twelve scrolls would reach 48 from 60, so the field of view must stop at 50; the 22
        // scrolls below would reach 72 and stop at 70.
        Assert.Equal(50, Camera.main.fieldOfView);
        for (int i = 0; i < 22; i++)
            Run("scroll -1");
        Assert.Equal(70, Camera.main.fieldOfView);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Play();
        Run("press Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Showing("PausedScreen"));
        Assert.False(Cursor.visible);
        Run("press Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Showing("PausedScreen"));
        Assert.True(Cursor.visible);
    }

    [Theory]
    [InlineData(121, "Fire", true)]
    [InlineData(120, "Fire", false)]
    [InlineData(151, "BurntToDeath", true)]
    [InlineData(150, "BurntToDeath", false)]
    [InlineData(-51, "FrozeToDeath", true)]
    [InlineData(-50, "FrozeToDeath", false)]
    public void RoomTemperatureBringsTheFireAndTheDeathScreens(float temperature, string screen, bool shows)
    {
        Play();
        Room.temperature = temperature;
        Run("wait 0.02");
        Assert.Equal(shows, Showing(screen));
        // A wait of 0.02 s is one frame. Fire shows only strictly above 120, being burnt only
        // above 150 and frozen only below -50. Only the two death screens are expected to set
        // timeScale to 0; every other case keeps it at 1.
        Assert.Equal(shows && screen != "Fire" ? 0 : 1, Time.timeScale);
    }

    [Fact]
    public void SpaceAndLeftControlFeedAndEmptyTheStove()
    {
        Play();
        Run("press Space");
        Assert.Equal(1, Stove.amountIn);
        Assert.True(Showing("SaunaSmoke"));
        Run("wait 1");
        // The volume is expected to climb within a second to between 0.05 and 0.07 with one piece
        // in, and to fall to 0 within a second of emptying the stove.
        Assert.InRange(Find<AudioSource>("stove").volume, 0.05f, 0.07f);
        Run("press LeftControl");
        Assert.Equal(0, Stove.amountIn);
        Assert.False(Showing("SaunaSmoke"));
        Run("wait 1");
        Assert.Equal(0, Find<AudioSource>("stove").volume);
    }

    [Fact]
    public void FirewoodIsHeldBetweenNoneAndFive()
    {
        Play();
        Press("Space", 6);
        Assert.Equal(5, Stove.amountIn);
        Press("LeftControl", 6);
        Assert.Equal(0, Stove.amountIn);
    }

    [Fact]
    public void StoveHeatsTheRoomAndBurnsAPieceLater()
    {
        Play();
        Press("Space", 5);
        // One heat of Round(5 x 5.75) = 29 and one cooling of 2 to 5 by now
        Run("wait 4.1");
        // Starting at 0, one heat of 29 minus a cooling of 2 to 5 gives 24 to 27.
        Assert.InRange(Room.temperature, 24, 27);
        Assert.Equal(5, Stove.amountIn);
        Run("wait 4");
        Assert.Equal(4, Stove.amountIn);
    }

    [Theory]
    [InlineData(0, 5, 8)]
    [InlineData(5, 2, 5)]
    public void RoomCoolsFasterWithAnEmptyStove(int pieces, float least, float most)
    {
        Play();
        Press("Space", pieces);
        var drops = new List<float>();
        // 1200 waits of 0.02 s each run one frame, which is 20 s in all. Only the frames where the
        // temperature falls are recorded, so heating frames don't count, and each drop must fall
        // between least and most.
        for (int frame = 0; frame < 20 * 60; frame++)
        {
            float before = Room.temperature;
            Run("wait 0.02");
            if (Room.temperature < before)
                drops.Add(before - Room.temperature);
        }
        Assert.NotEmpty(drops);
        Assert.All(drops, drop => Assert.InRange(drop, least, most));
    }

    [Fact]
    public void StoveCounterReadsTheFirewoodOutOfFive()
    {
        Play();
        Run("press Space");
        Assert.Equal("1 / 5", Text("stoveCounter"));
    }

    [Fact]
    public void TemperatureCounterReadsTheRoom()
    {
        Play();
        // The room starts at 0 and the counter reads it as a whole number.
        Assert.Equal("Temperature: 0 C", Text("temperatureCounter"));
        Room.temperature = 12;
        Run("wait 0.02");
        Assert.Equal("Temperature: 12 C", Text("temperatureCounter"));
    }

    [Fact]
    public void StoveLightFollowsTheFirewood()
    {
        Play();
        Press("Space", 3);
        // With three pieces in, the light's intensity is expected to be 2.
        Assert.Equal(2, Find<Light>("stoveLight").intensity);
    }

    [Fact]
    public void ClickPicksUpOnlyInteractableObjects()
    {
        Play();
        var log = new StringWriter();
        // Debug.Log writes to the console, so sending Console output to a StringWriter catches
        // what the pickup logs.
        Console.SetOut(log);
        // With the camera's field of view at 60, pixel (328, 360) falls on Firewood 1's box, two
        // metres ahead.
        Run("click 328 360");
        Assert.Contains("Picked up: Firewood 1", log.ToString());
        // The ray hits the untagged bucket, and the firewood stays picked
        Run("click 952 360");
        // The log shows the bucket's position in Vector3's format, two decimals per axis, but no
        // pickup line for it.
        Assert.Contains("(1.25, 1.45, 1.65)", log.ToString());
        Assert.DoesNotContain("Picked up: Bucket", log.ToString());
    }
}

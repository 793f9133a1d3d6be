/*
 * Each test sets a frame's input with EngineLoop, runs frames, and checks the board through object
 * names, colours, the move counter and what Application was asked.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of the game, played through the frame loop.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Expected for the question button at 420, 960 and the Question key; Portal is expected for
    /// the click at 300, 960 and the Backspace key.
    /// </summary>
    private const string About = "https://portal.example/Pg/Index/PgF-PgFGP_SeaBattleAbout-GP";

    private const string Portal = "https://portal.example/GP/GamePortal/index.html";

    [Fact]
    public void StartBuildsTheSceneOrReportsTheMissingCamera()
    {
        Scene.Start();
        for (int x = 0; x < 10; x++)
        {
            for (int y = 0; y < 10; y++)
            {
                Vector3 p1 = GameObject.Find("P1:" + x + y).transform.position;
                Vector3 p2 = GameObject.Find("P2:" + x + y).transform.position;
                // P1:37, for example, sits at (-0.62, 0.83); row 0 is at the top, and P2 starts
                // 4.65 units below P1. The click at 300, 905 lands on P1:00 because (300 - 500) /
                // 100 = -2 and (905 - 500) / 100 = 4.05.
                Assert.Equal(-2f + (0.46f * x), p1.x, 4);
                Assert.Equal(4.05f - (0.46f * y), p1.y, 4);
                Assert.Equal(-2f + (0.46f * x), p2.x, 4);
                Assert.Equal(-0.6f - (0.46f * y), p2.y, 4);
                Assert.Equal(GO.ColorWhite, Scene.ColorOf("P1:" + x + y));
            }
        }
        Assert.All(new[] { "backspace", "question", "refr", "ver0", "ver1", "ver2" }, name => Assert.NotNull(GameObject.Find(name)));
        Assert.Equal("00", Scene.Counter());
        Assert.Equal(GO.ColorDarkBlue, Scene.ColorOf("line"));
        Camera camera = Camera.main;
        Assert.True(camera.orthographic);
        Assert.Equal(CameraClearFlags.SolidColor, camera.clearFlags);
        Assert.Equal(GO.Color_bg, camera.backgroundColor);
        // Raycast hits only objects whose z is at or beyond the ray's start, so the camera must
        // sit behind the sprites.
        Assert.Equal(-10f, camera.transform.position.z);
        Assert.Equal("", Scene.Errors.ToString());

        // Without "Main Camera" no cell or button is built, and the error is reported exactly
        // once, on a line naming Start.
        Scene.Start(camera: false);
        Assert.Null(GameObject.Find("P1:00"));
        Assert.Null(GameObject.Find("backspace"));
        Assert.Single(Scene.Errors.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries), line => line.Contains("Start"));
    }

    [Fact]
    public void ALegalFleetIsPlacedAndAccepted()
    {
        Scene.Start();
        Scene.PlaceFleet(Res.pack);
        Assert.All(Res.pack.Take(20), cell => Assert.Equal(GO.ColorClick, Scene.ColorOf("P1", cell)));
        Scene.Click("P2", 0, 0);
        Assert.Equal("01", Scene.Counter());
        Assert.Equal(GO.ColorDarkViolet, Scene.ColorOf("line"));
    }

    [Fact]
    public void AShotHitsOrMissesAndIsCounted()
    {
        int record = Scene.Record(3);
        Scene.Start(3);
        Scene.PlaceFleet(Res.pack);
        byte hit = Res.pack[record];
        int miss = Scene.Misses(record)[0];
        // The hit cell turns violet and gets a red marker, the miss stays white with a sun marker,
        // and both shots count: 02.
        Scene.Click("P2", hit);
        Assert.Equal(GO.ColorDarkViolet, Scene.ColorOf("P2", hit));
        Assert.Equal("red", Scene.MarkerOn("P2", hit));
        Scene.Click("P2", miss);
        Assert.Equal(GO.ColorWhite, Scene.ColorOf("P2", miss));
        Assert.Equal("sun", Scene.MarkerOn("P2", miss));
        Assert.Equal("02", Scene.Counter());
    }

    [Fact]
    public async Task TheComputerRepliesOncePerShotAndWinsAtTwentyHits()
    {
        // In this game a wrong deduction once ruled out a ship cell, and the computer's turn never ended.
        int record = Scene.Record(195);
        Scene.Start(195);
        Scene.PlaceFleet(Res.pack, 60);
        int[] misses = Scene.Misses(record);
        int shots = 0;
        // Each pass fires at the next cell from Misses and requires exactly one new computer
        // marker on P1; the loop ends once the line is dark blue again, the colour it takes when
        // the computer wins.
        Task game = Task.Run(() =>
        {
            do
            {
                Scene.Click("P2", misses[shots++]);
                Assert.Equal(shots, Scene.Markers("P1", "red") + Scene.Markers("P1", "sun"));
            }
            while (!Scene.ColorOf("line").Equals(GO.ColorDarkBlue));
        });
        // If the loop hangs, WhenAny returns the 30 s delay and the test fails instead of
        // stalling; awaiting game then rethrows any assertion that failed inside the task.
        Assert.Same(game, await Task.WhenAny(game, Task.Delay(30000)));
        await game;
        Assert.Equal(20, Scene.Markers("P1", "red"));
        Assert.All(Res.pack.Skip(60).Take(20), cell => Assert.Equal("red", Scene.MarkerOn("P1", cell)));
        string counter = Scene.Counter();
        // Once the computer has won, a further shot neither counts nor leaves a marker.
        Scene.Click("P2", misses[shots]);
        Assert.Equal(counter, Scene.Counter());
        Assert.Null(Scene.MarkerOn("P2", misses[shots]));
    }

    [Fact]
    public void ThePlayerWinsWhenTheHiddenFleetIsSunk()
    {
        int record = Scene.PlayToWin(7);
        Assert.NotNull(GameObject.Find("win"));
        Assert.Equal("20", Scene.Counter());
        // After the player's win, a further shot leaves the counter at 20.
        Scene.Click("P2", Scene.Misses(record)[0]);
        Assert.Equal("20", Scene.Counter());
    }

    [Fact]
    public void RestartEmptiesTheBoardAndAllowsANewFleet()
    {
        Scene.PlayToWin(6);
        // Restarts the game after the win, before the board is checked empty.
        EngineLoop.Click(540, 960);
        Scene.Frames(0.5f);
        for (int cell = 0; cell < 100; cell++)
        {
            Assert.Equal(GO.ColorWhite, Scene.ColorOf("P1", cell));
            Assert.Equal(GO.ColorWhite, Scene.ColorOf("P2", cell));
            Assert.Null(Scene.MarkerOn("P1", cell));
            Assert.Null(Scene.MarkerOn("P2", cell));
        }
        Assert.Equal("00", Scene.Counter());
        Assert.Equal(GO.ColorDarkBlue, Scene.ColorOf("line"));
        Assert.Null(GameObject.Find("win"));
        Scene.PlaceFleet(Res.pack, 20);
        UnityEngine.Random.InitState(6);
        Scene.Click("P2", 0, 0);
        Assert.Equal("01", Scene.Counter());
        Assert.Equal(1, Scene.Markers("P1", "red") + Scene.Markers("P1", "sun"));
        // The last game left cells in the computer's queue. With the same random numbers, the
        // new game's replies are those of a fresh start.
        string[] restarted = Replies();
        Scene.Start(6);
        Scene.PlaceFleet(Res.pack, 20);
        Scene.Click("P2", 0, 0);
        // Compares the marker, or null, on each of the 100 player cells after the same six shots.
        Assert.Equal(restarted, Replies());
    }

    /// <summary>
    /// Six more shots, then the marker on each cell of the player's grid.
    /// </summary>
    private static string[] Replies()
    {
        for (int i = 1; i < 7; i++)
        {
            Scene.Click("P2", Scene.Misses(0)[i]);
        }
        return Enumerable.Range(0, 100).Select(cell => Scene.MarkerOn("P1", cell)).ToArray();
    }

    [Fact]
    public void ButtonsAndKeysOpenTheAboutAndPortalPages()
    {
        Scene.Start();
        EngineLoop.Click(420, 960);
        Scene.Frames(0.5f);
        EngineLoop.Key(KeyCode.Question);
        Scene.Frames(0.5f);
        EngineLoop.Click(300, 960);
        Scene.Frames(0.5f);
        EngineLoop.Key(KeyCode.Backspace);
        Scene.Frames(0.5f);
        // The pages are asked in the order the four inputs came, one page per input.
        Assert.Equal(new[] { About, About, Portal, Portal }, Application.asked);
    }

    [Fact]
    public void EscapeAndQAskToQuit()
    {
        Scene.Start();
        EngineLoop.Key(KeyCode.Escape);
        // One frame is enough: the quit is asked in the frame that handles the key.
        EngineLoop.Frame(Scene.Frame);
        EngineLoop.Key(KeyCode.Q);
        EngineLoop.Frame(Scene.Frame);
        Assert.Equal(new[] { "Quit", "Quit" }, Application.asked);
    }

    [Fact]
    public void TouchesCountInTheirBeganPhaseAndPressedButtonsWait()
    {
        Scene.Start();
        // A Moved touch is ignored; only the Began one places P1:00.
        EngineLoop.Touch(300, 905, TouchPhase.Moved);
        Scene.Frames(0.5f);
        Assert.Equal(GO.ColorWhite, Scene.ColorOf("P1:00"));
        EngineLoop.Touch(300, 905, TouchPhase.Began);
        Scene.Frames(0.5f);
        Assert.Equal(GO.ColorClick, Scene.ColorOf("P1:00"));

        EngineLoop.Click(420, 960);
        EngineLoop.Frame(Scene.Frame);
        // A pressed button shrinks from its scale of 1.7 by a factor of 1.3, to about 1.308. The
        // second click inside the delay opens nothing, and the button is back at 1.7 later.
        Assert.Equal(1.7f / 1.3f, GameObject.Find("question").transform.localScale.x, 4);
        EngineLoop.Click(420, 960);
        Scene.Frames(0.1f);
        Assert.Single(Application.asked);
        Scene.Frames(0.3f);
        Assert.Equal(1.7f, GameObject.Find("question").transform.localScale.x, 4);

        // (50 - 500) / 100 = -4.5 on both axes hits no collider, and the miss must open nothing
        // and report no error.
        EngineLoop.Click(50, 50);
        Scene.Frames(0.5f);
        Assert.Single(Application.asked);
        Assert.Equal("", Scene.Errors.ToString());
    }

    [Fact]
    public void AnErrorInUpdateIsReportedOnce()
    {
        Scene.Start(camera: false);
        for (int i = 0; i < 3; i++)
        {
            EngineLoop.Click(300, 905);
            EngineLoop.Frame(Scene.Frame);
        }
        // Three clicks without a camera give a single error line naming Update.
        Assert.Single(Scene.Errors.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries), line => line.Contains("Update"));
    }
}

/*
 * Fires at the enemy grid through the Scene helper and checks the counter and the markers the
 * computer's replies leave on the player's grid.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Shots at the enemy grid and the computer's reply.
/// </summary>
public class FiringTests
{
    [Fact]
    public void ACellAlreadyFiredOnDoesNotCountAgain()
    {
        Scene.Start();
        Scene.PlaceFleet(Res.pack);
        Scene.Click("P2", 0);
        Scene.Click("P2", 0);
        // A repeated shot on P2:00 leaves the counter at 01 and draws no second computer reply.
        Assert.Equal("01", Scene.Counter());
        Assert.Equal(1, Scene.Markers("P1", "red") + Scene.Markers("P1", "sun"));
    }

    [Fact]
    public void ASecondGridClickWithinTheDelayIsIgnored()
    {
        Scene.Start();
        EngineLoop.Click(300, 905);
        EngineLoop.Frame(Scene.Frame);
        // 392 is 92 pixels, 0.92 units, right of 300, two columns of 0.46, so this click aims at
        // P1:20 while the click delay is still running.
        EngineLoop.Click(392, 905);
        Scene.Frames(0.1f);
        Assert.Equal(GO.ColorWhite, Scene.ColorOf("P1:20"));
        Scene.Frames(0.1f);
        Scene.Click("P1", 20);
        Assert.Equal(GO.ColorClick, Scene.ColorOf("P1:00"));
        Assert.Equal(GO.ColorClick, Scene.ColorOf("P1:20"));
    }

    [Fact]
    public void AfterAHitTheComputerFiresAtTheNeighboursInOrder()
    {
        // A fleet with a ship on 00, 01, 02, and a seed whose first computer shot is 00.
        byte[] fleet = { 0, 1, 2, 90, 91, 92, 93, 5, 6, 7, 30, 40, 33, 34, 55, 56, 60, 27, 48, 77 };
        // First tries seeds from 0 upward and takes the smallest that passes both checks; it
        // throws if none below 10000 does.
        int seed = Enumerable.Range(0, 10000).First(s => Scene.Record(s) >= 0 && UnityEngine.Random.Range(0, 100) == 0);
        Scene.Start(seed);
        Scene.PlaceFleet(fleet);
        for (int i = 0; i < 3; i++)
        {
            Scene.Click("P2", 99 - i);
            Assert.Equal("red", Scene.MarkerOn("P1", i));
            Assert.Equal(i + 1, Scene.Markers("P1", "red") + Scene.Markers("P1", "sun"));
        }
    }
}

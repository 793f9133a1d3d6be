/*
 * Places cells on the player's grid P1 and checks which are refused and whether a shot at P2 then
 * counts, which only happens with a complete, legal fleet.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The placement rules and the fleet check that unlocks the enemy grid.
/// </summary>
public class FleetTests
{
    /// <summary>
    /// Cells are x*10 + y: 11 is (1,1) and 0 is (0,0), its diagonal; the pairs cover all four
    /// corners, the edges and the middle.
    /// </summary>
    [Theory]
    [InlineData(11, 0)]
    [InlineData(88, 99)]
    [InlineData(18, 9)]
    [InlineData(81, 90)]
    [InlineData(16, 5)]
    [InlineData(84, 95)]
    [InlineData(51, 40)]
    [InlineData(58, 49)]
    [InlineData(44, 55)]
    public void ACellWithAnOccupiedDiagonalNeighbourIsRefused(int placed, int refused)
    {
        Scene.Start();
        Scene.Click("P1", placed);
        Scene.Click("P1", refused);
        Assert.Equal(GO.ColorClick, Scene.ColorOf("P1", placed));
        Assert.Equal(GO.ColorWhite, Scene.ColorOf("P1", refused));
    }

    /// <summary>
    /// Four cells form the longest ship, so a fifth touching either end is refused; 1, 2, 3, 4 is
    /// column 0, rows 1 to 4, and 0 or 5 would make five.
    /// </summary>
    [Theory]
    [InlineData(new[] { 1, 2, 3, 4 }, 0)]
    [InlineData(new[] { 10, 20, 30, 40 }, 0)]
    [InlineData(new[] { 1, 2, 3, 4 }, 5)]
    [InlineData(new[] { 96, 97, 98, 99 }, 95)]
    [InlineData(new[] { 20, 30, 40, 50 }, 60)]
    [InlineData(new[] { 59, 69, 79, 89 }, 49)]
    [InlineData(new[] { 54, 55, 56, 57 }, 58)]
    [InlineData(new[] { 14, 24, 34, 44 }, 54)]
    public void AFifthCellInALineIsRefused(int[] line, int refused)
    {
        Scene.Start();
        foreach (int cell in line)
        {
            Scene.Click("P1", cell);
        }
        Scene.Click("P1", refused);
        Assert.All(line, cell => Assert.Equal(GO.ColorClick, Scene.ColorOf("P1", cell)));
        Assert.Equal(GO.ColorWhite, Scene.ColorOf("P1", refused));
    }

    [Fact]
    public void AnIncompleteOrOverfullFleetLocksTheEnemyGridAndARemovalChecksItAgain()
    {
        Scene.Start();
        Scene.PlaceFleet(Res.pack);
        Scene.Click("P1", 65);
        Assert.Equal(GO.ColorWhite, Scene.ColorOf("P1", 65));
        Scene.Click("P2", 0);
        Assert.Equal("00", Scene.Counter());

        Scene.Click("P1", 65);
        // Record 0 already has four single-cell ships (65, 48, 97, 68), so 99 makes a fifth and
        // shows violet; the shot is refused until 99 is removed again.
        Scene.Click("P1", 99);
        Assert.Equal(GO.ColorDarkViolet, Scene.ColorOf("P1", 99));
        Scene.Click("P2", 0);
        Assert.Equal("00", Scene.Counter());
        Assert.Equal(GO.ColorDarkBlue, Scene.ColorOf("line"));
        Scene.Click("P1", 99);
        Scene.Click("P2", 0);
        Assert.Equal("01", Scene.Counter());
    }

    [Fact]
    public void AShotBeforeAFleetIsPlacedDoesNothing()
    {
        Scene.Start();
        Scene.Click("P2", 0);
        Assert.Equal("00", Scene.Counter());
        Assert.Null(Scene.MarkerOn("P2", 0));
        Assert.Equal(0, Scene.Markers("P1", "red") + Scene.Markers("P1", "sun"));
        Assert.Equal(GO.ColorDarkBlue, Scene.ColorOf("line"));
    }

    [Fact]
    public void EveryHiddenFleetIsALegalFleet()
    {
        // At least five records, each exactly 20 bytes long.
        Assert.True(Res.pack.Length >= 100 && Res.pack.Length % 20 == 0);
        for (int record = 0; record < Res.pack.Length; record += 20)
        {
            Scene.Start();
            Scene.PlaceFleet(Res.pack, record);
            /// <summary>
            /// Exactly 20 placed-colour cells means no cell of the record was refused or turned
            /// violet.
            /// </summary>
            Assert.Equal(20, Enumerable.Range(0, 100).Count(cell => Scene.ColorOf("P1", cell).Equals(GO.ColorClick)));
            Scene.Click("P2", 0);
            Assert.Equal("01", Scene.Counter());
        }
    }
}

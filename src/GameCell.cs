using System.Collections.Generic;

/// <summary>
/// [Scripts]/GameCell.cs
/// A node of the game's trees: grids, counter, marker heaps and click state
/// </summary>
public class GameCell
{
    /// <summary>
    /// State or prefix, for example "P1" for a grid, "0" for a placed cell, "1" for a marker in use
    /// </summary>
    public string t;

    /// <summary>
    /// Name, for example "P1:07"
    /// </summary>
    public string text;

    /// <summary>
    /// GameObject or int
    /// </summary>
    public object k;

    /// <summary>
    /// Vector3 or int
    /// </summary>
    public object l;

    /// <summary>
    /// float or byte
    /// </summary>
    public object n;

    /// <summary>
    /// Children
    /// </summary>
    public List<GameCell> LstC = new List<GameCell>();

    /// <summary>
    /// Setting C appends a child to LstC
    /// </summary>
    public GameCell C
    {
        set
        {
            LstC.Add(value);
        }
    }
}

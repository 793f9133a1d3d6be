/*
 * Drives the game from a console as a scene host would: it makes a camera and the Init behaviour,
 * steps EngineLoop's frames and redraws the board as text after each command. Each typed command
 * becomes one frame's input, followed by ten 0.05 s frames. Screen reads the game back only by
 * GameObject.Find on names (cells "P1:xy" and "P2:xy", markers sun0 and red0 onward, digits c1 and
 * c0, "line", "win"), and Find sees only active objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: plays the host's part. It builds the scene Unity would load, runs the engine's frames
/// through the stand-in's EngineLoop, feeds it typed commands and prints what the screen shows.
/// </summary>
public static class Program
{
    private const float frame = 0.05f;

    public static void Main()
    {
        GameObject goCamera = new GameObject("Main Camera");
        goCamera.AddComponent<Camera>();
        // AddComponent registers Init with EngineLoop and calls its Awake at once; its Start waits
        // for the first Frame.
        new GameObject("Init").AddComponent<Init>();
        EngineLoop.Frame(frame);
        Console.WriteLine(Screen());

        string line;
        // The quit check comes before ReadLine, so a quit asked during the last frames ends the
        // program without waiting for input; end of input (null) ends it too.
        while (!Application.asked.Contains("Quit") && (line = Console.ReadLine()) != null)
        {
            // Runs of spaces collapse, so a blank line gives no words and is skipped with no frame
            // run.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            float x;
            float y;
            KeyCode key;
            if (words.Length == 3 && words[0] == "click" && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
            {
                EngineLoop.Click(x, y);
            }
            else if (words.Length == 3 && words[0] == "touch" && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
            {
                EngineLoop.Touch(x, y, TouchPhase.Began);
            }
            else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out key) && key != KeyCode.None)
            {
                EngineLoop.Key(key);
            }
            else
            {
                Console.WriteLine("unknown command: " + line + " (click X Y, touch X Y, key Escape|Q|Backspace|Question)");
                // Skips the frames and the redraw, so a bad command costs no game time.
                continue;
            }
            // Half a second of frames, so the computer's reply and the click delays pass.
            for (int i = 0; i < 10; i++)
            {
                // The input set above lasts only the first of these frames, because each Frame
                // clears it when done.
                EngineLoop.Frame(frame);
            }
            Console.WriteLine("> " + line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// Both grids (row y, column x), the counter, the line's colour and the win sign.
    /// </summary>
    private static string Screen()
    {
        // Without "line" the scene was not built, and the lookups below would meet nulls.
        if (GameObject.Find("line") == null)
        {
            return "(no scene)";
        }
        List<GameObject> markers = Markers("sun");
        markers.AddRange(Markers("red"));
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("legend: . empty  # placed  v violet  o sun marker (miss)  x red marker (hit)");
        foreach (string grid in new[] { "P1", "P2" })
        {
            sb.AppendLine(grid == "P1" ? "friendly grid P1" : "enemy grid P2");
            sb.AppendLine("  0123456789");
            for (int y = 0; y < 10; y++)
            {
                sb.Append(y).Append(' ');
                for (int x = 0; x < 10; x++)
                {
                    // Names put the column first: "P2:37" is x 3, y 7, drawn in row 7, column 3.
                    sb.Append(Cell(GameObject.Find(grid + ":" + x + y), markers));
                }
                sb.AppendLine();
            }
        }
        // c1 is printed first, so it is the counter's left digit.
        sb.AppendLine("moves: " + Digit("c1") + Digit("c0"));
        sb.AppendLine("line: " + ColorName(GameObject.Find("line").GetComponent<SpriteRenderer>().color));
        // A win sign hidden with SetActive(false) is not found, so it reads as hidden.
        sb.Append("win sign: " + (GameObject.Find("win") != null ? "shown" : "hidden"));
        return sb.ToString();
    }

    private static char Cell(GameObject cell, List<GameObject> markers)
    {
        Vector3 pos = cell.transform.position;
        foreach (GameObject marker in markers)
        {
            Vector3 m = marker.transform.position;
            // Only x and y are compared, to within 0.01, and a marker found here takes precedence
            // over the cell's colour.
            if (Math.Abs(m.x - pos.x) < 0.01f && Math.Abs(m.y - pos.y) < 0.01f)
            {
                return marker.name.StartsWith("red") ? 'x' : 'o';
            }
        }
        Color color = cell.GetComponent<SpriteRenderer>().color;
        if (color.Equals(GO.ColorClick))
        {
            return '#';
        }
        return color.Equals(GO.ColorDarkViolet) ? 'v' : '.';
    }

    /// <summary>
    /// The markers are named sun0, sun1 ... and red0, red1 ... in the order they were made.
    /// </summary>
    private static List<GameObject> Markers(string prefix)
    {
        List<GameObject> markers = new List<GameObject>();
        GameObject go;
        // The scan stops at the first number with no active object, so markers after a gap are not
        // drawn.
        while ((go = GameObject.Find(prefix + markers.Count)) != null)
        {
            markers.Add(go);
        }
        return markers;
    }

    private static string Digit(string name)
    {
        // The digit is the position of the sprite's last loaded image array in Init.LstCif; an
        // image not in it prints '?'.
        int digit = Init.LstCif.IndexOf(GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.texture.loadedImage);
        return digit < 0 ? "?" : digit.ToString();
    }

    private static string ColorName(Color color)
    {
        if (color.Equals(GO.ColorDarkBlue))
        {
            return "dark blue";
        }
        return color.Equals(GO.ColorDarkViolet) ? "violet" : "other";
    }
}

using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the start does: a fresh scene with "Main Camera" and Init, then frames with
/// clicks at screen points. Pixel (500, 500) is the camera's x and y, 100 pixels a unit.
/// </summary>
internal static class Scene
{
    public const float Frame = 0.05f;

    /// <summary>
    /// What the game wrote to Unity's error log since Start.
    /// </summary>
    public static StringWriter Errors;

    public static void Start(int seed = 1, bool camera = true)
    {
        EngineLoop.Clear();
        Reset(typeof(Init));
        Reset(typeof(GO));
        Errors = new StringWriter();
        System.Console.SetError(Errors);
        UnityEngine.Random.InitState(seed);
        if (camera)
        {
            new GameObject("Main Camera").AddComponent<Camera>();
        }
        new GameObject("Init").AddComponent<Init>();
        EngineLoop.Frame(Frame);
    }

    /// <summary>
    /// Fresh static state: every field back to its default, then the static initializer again
    /// (the compiler leaves out initializers to default values).
    /// </summary>
    private static void Reset(System.Type type)
    {
        foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!field.IsLiteral)
            {
                field.SetValue(null, field.FieldType.IsValueType ? System.Activator.CreateInstance(field.FieldType) : null);
            }
        }
        // Reflection runs a type initializer only once, so its code is called directly.
        unsafe
        {
            ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
        }
    }

    public static void Frames(float seconds)
    {
        for (float t = 0; t < seconds - 0.001f; t += Frame)
        {
            EngineLoop.Frame(Frame);
        }
    }

    /// <summary>
    /// A click on cell (x, y) of "P1" or "P2", then half a second of frames.
    /// </summary>
    public static void Click(string grid, int x, int y)
    {
        EngineLoop.Click(300 + (46 * x), (grid == "P1" ? 905 : 440) - (46 * y));
        Frames(0.5f);
    }

    public static void Click(string grid, int cell)
    {
        Click(grid, cell / 10, cell % 10);
    }

    public static void PlaceFleet(byte[] cells, int from = 0)
    {
        for (int i = from; i < from + 20; i++)
        {
            Click("P1", cells[i]);
        }
    }

    /// <summary>
    /// A game with this seed, the first fleet of Res.pack placed, and every cell of the hidden
    /// fleet hit. Returns the hidden fleet's index in Res.pack.
    /// </summary>
    public static int PlayToWin(int seed)
    {
        int record = Record(seed);
        Start(seed);
        PlaceFleet(Res.pack);
        for (int i = record; i < record + 20; i++)
        {
            Click("P2", Res.pack[i]);
        }
        return record;
    }

    /// <summary>
    /// The record of Res.pack that the first shot draws for this seed.
    /// </summary>
    public static int Record(int seed)
    {
        UnityEngine.Random.InitState(seed);
        return UnityEngine.Random.Range(0, Res.pack.Length / 20) * 20;
    }

    /// <summary>
    /// The cells, in order, that are not in the record at this index of Res.pack.
    /// </summary>
    public static int[] Misses(int record)
    {
        return Enumerable.Range(0, 100).Where(c => !Res.pack.Skip(record).Take(20).Contains((byte)c)).ToArray();
    }

    public static Color ColorOf(string name)
    {
        return GameObject.Find(name).GetComponent<SpriteRenderer>().color;
    }

    public static Color ColorOf(string grid, int cell)
    {
        return ColorOf(grid + ":" + (cell / 10) + (cell % 10));
    }

    /// <summary>
    /// "red", "sun" or null: the marker standing on the cell.
    /// </summary>
    public static string MarkerOn(string grid, int cell)
    {
        Vector3 pos = GameObject.Find(grid + ":" + (cell / 10) + (cell % 10)).transform.position;
        foreach (string kind in new[] { "red", "sun" })
        {
            GameObject go;
            for (int i = 0; (go = GameObject.Find(kind + i)) != null; i++)
            {
                if (System.Math.Abs(go.transform.position.x - pos.x) < 0.01f && System.Math.Abs(go.transform.position.y - pos.y) < 0.01f)
                {
                    return kind;
                }
            }
        }
        return null;
    }

    public static int Markers(string grid, string kind)
    {
        int n = 0;
        for (int cell = 0; cell < 100; cell++)
        {
            n += MarkerOn(grid, cell) == kind ? 1 : 0;
        }
        return n;
    }

    /// <summary>
    /// The move counter as its two digit sprites show it.
    /// </summary>
    public static string Counter()
    {
        return Digit("c1") + Digit("c0");
    }

    private static string Digit(string name)
    {
        return Init.LstCif.IndexOf(GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.texture.loadedImage).ToString();
    }
}

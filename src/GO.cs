using UnityEngine;

/// <summary>
/// [Scripts]/GO.cs
/// Sprites, colours, the win sign and the error reports
/// </summary>
public static class GO
{
    /// <summary>
    /// Empty cell
    /// </summary>
    public static Color ColorWhite = new Color(1f, 1f, 1f);

    /// <summary>
    /// Placed ship cell
    /// </summary>
    public static Color ColorClick = new Color(0.25f, 0.6f, 1f);

    /// <summary>
    /// Hit cell, overfull ship, line in battle
    /// </summary>
    public static Color ColorDarkViolet = new Color(0.58f, 0f, 0.83f);

    /// <summary>
    /// Line before the battle and after the computer wins
    /// </summary>
    public static Color ColorDarkBlue = new Color(0f, 0f, 0.55f);

    /// <summary>
    /// Camera background
    /// </summary>
    public static Color Color_bg = new Color(0.8f, 0.9f, 1f);

    /// <summary>
    /// Win sign, made by the first ONwin
    /// </summary>
    private static GameObject goWin = null;

    /// <summary>
    /// Sprite from a PNG, pivot at the centre, 100 pixels a unit
    /// </summary>
    public static GameObject CreateSprite(string name, byte[] png, Vector3 pos, Vector3 scale, bool collider)
    {
        GameObject go = new GameObject(name);
        go.transform.position = pos;
        go.transform.localScale = scale;
        go.AddComponent<SpriteRenderer>().sprite = CreateSprite(png);
        if (collider)
        {
            go.AddComponent<BoxCollider>();
        }
        return go;
    }

    /// <summary>
    /// White w x h pixel sprite coloured by the renderer
    /// </summary>
    public static GameObject CreateSprite(string name, Color color, Vector3 pos, int w, int h, bool collider)
    {
        Texture2D texture = new Texture2D(w, h);
        Color[] pixels = new Color[w * h];
        for (int i = 0; i < pixels.Length; i++)
        {
            pixels[i] = Color.white;
        }
        texture.SetPixels(pixels);
        texture.Apply();

        GameObject go = new GameObject(name);
        go.transform.position = pos;
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Sprite.Create(texture, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f), 100);
        renderer.color = color;
        if (collider)
        {
            go.AddComponent<BoxCollider>();
        }
        return go;
    }

    public static void SetSprite(Color color, GameObject go)
    {
        go.GetComponent<SpriteRenderer>().color = color;
    }

    public static void SetSprite(byte[] png, GameObject go)
    {
        go.GetComponent<SpriteRenderer>().sprite = CreateSprite(png);
    }

    private static Sprite CreateSprite(byte[] png)
    {
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(png);
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
    }

    /// <summary>
    /// Shows the win sign over the enemy grid
    /// </summary>
    public static void ONwin()
    {
        if (goWin == null)
        {
            goWin = CreateSprite("win", ColorClick, new Vector3(0.07f, -2.67f, -3), 300, 80, false);
        }
        goWin.SetActive(true);
    }

    /// <summary>
    /// Hides the win sign, if there is one
    /// </summary>
    public static void OFFwin()
    {
        if (goWin != null)
        {
            goWin.SetActive(false);
        }
    }

    public static void ONrepStart()
    {
        Debug.LogError("Error in Start: the scene was not built");
    }

    public static void ONrepUpdate()
    {
        Debug.LogError("Error in Update");
    }
}

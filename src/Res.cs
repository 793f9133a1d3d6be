/// <summary>
/// [Scripts]/Res.cs
/// The game's images and its hidden fleets. The art is missing: every image is a blank placeholder,
/// a transparent 32x32 PNG, each in its own array so a sprite can be told by the array it came from.
/// </summary>
public static class Res
{
    public static byte[] c0 = Blank();
    public static byte[] c1 = Blank();
    public static byte[] c2 = Blank();
    public static byte[] c3 = Blank();
    public static byte[] c4 = Blank();
    public static byte[] c5 = Blank();
    public static byte[] c6 = Blank();
    public static byte[] c7 = Blank();
    public static byte[] c8 = Blank();
    public static byte[] c9 = Blank();
    public static byte[] backspace = Blank();
    public static byte[] question = Blank();
    public static byte[] refr = Blank();
    public static byte[] point = Blank();
    public static byte[] sun = Blank();
    public static byte[] red = Blank();

    /// <summary>
    /// Hidden fleets: back-to-back records of 20 bytes, each byte a cell x*10 + y. Every record is
    /// one 4, two 3s, three 2s and four 1s, straight, no two ships touching, not even at a corner.
    /// </summary>
    public static byte[] pack = new byte[]
    {
        16, 26, 36, 46, 11, 12, 13, 8, 18, 28, 31, 41, 90, 91, 60, 61, 65, 48, 97, 68,
        16, 26, 36, 46, 63, 64, 65, 22, 32, 42, 30, 40, 24, 34, 95, 96, 89, 61, 59, 9,
        5, 15, 25, 35, 95, 96, 97, 17, 27, 37, 77, 78, 12, 22, 54, 64, 80, 41, 20, 72,
        93, 94, 95, 96, 52, 53, 54, 20, 21, 22, 18, 28, 57, 67, 88, 89, 72, 91, 3, 1,
        80, 81, 82, 83, 17, 18, 19, 34, 44, 54, 87, 97, 38, 39, 13, 14, 11, 46, 89, 51,
        62, 72, 82, 92, 14, 24, 34, 17, 27, 37, 86, 96, 31, 41, 67, 68, 2, 49, 74, 89,
    };

    private static byte[] Blank()
    {
        return new byte[]
        {
            0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
            0x00, 0x00, 0x00, 0x20, 0x00, 0x00, 0x00, 0x20, 0x08, 0x06, 0x00, 0x00, 0x00, 0x73, 0x7A, 0x7A,
            0xF4, 0x00, 0x00, 0x00, 0x1A, 0x49, 0x44, 0x41, 0x54, 0x78, 0xDA, 0xED, 0xC1, 0x01, 0x01, 0x00,
            0x00, 0x00, 0x82, 0x20, 0xFF, 0xAF, 0x6E, 0x48, 0x40, 0x01, 0x00, 0x00, 0x00, 0xEF, 0x06, 0x10,
            0x20, 0x00, 0x01, 0xC9, 0xB5, 0xC3, 0xB1, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44, 0xAE,
            0x42, 0x60, 0x82,
        };
    }
}

// Stand-in for the Unity engine: the camera, textures, sprites and their renderer. Nothing is drawn.
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen is 1000 x 1000 pixels and the orthographic size is 5, so 100 pixels make one unit.
        /// </summary>
        private const float pixelsPerUnit = 100;

        private const float screenSize = 1000;

        public bool orthographic;

        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        public Color backgroundColor;

        /// <summary>
        /// The camera on the object named "Main Camera", or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.Find("Main Camera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// Pixel (500, 500) is the camera's x and y; the ray goes along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 eye = transform.position;
            Vector3 origin = new Vector3(eye.x + ((pos.x - (screenSize / 2)) / pixelsPerUnit), eye.y + ((pos.y - (screenSize / 2)) / pixelsPerUnit), eye.z);
            return new Ray(origin, new Vector3(0, 0, 1));
        }
    }

    public class Texture2D : Object
    {
        public int width;

        public int height;

        /// <summary>
        /// Stand-in only: the PNG array last given to LoadImage, so a sprite can be told by the image it shows.
        /// </summary>
        public byte[] loadedImage;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Takes the size from the PNG header (width and height at bytes 16..23, big-endian).
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
            {
                return false;
            }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            loadedImage = data;
            return true;
        }

        public void SetPixels(Color[] colors)
        {
        }

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public Rect rect;

        public float pixelsPerUnit;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pixelsPerUnit = pixelsPerUnit,
            };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;

        public Color color = Color.white;
    }
}

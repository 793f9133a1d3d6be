// Stand-in for the Unity engine: box colliders and the raycast that finds the one under a screen point.
namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active object with a BoxCollider whose box holds the ray's x and y. The box is
        /// the sprite's size in pixels / its pixels per unit, times the localScale's x and y, centred
        /// on the object's position.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject go in GameObject.scene)
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
                if (!go.activeSelf || box == null || renderer == null || renderer.sprite == null)
                {
                    continue;
                }
                Vector3 pos = go.transform.position;
                Vector3 scale = go.transform.localScale;
                Sprite sprite = renderer.sprite;
                float halfWidth = sprite.rect.width / sprite.pixelsPerUnit * scale.x / 2;
                float halfHeight = sprite.rect.height / sprite.pixelsPerUnit * scale.y / 2;
                bool inside = System.Math.Abs(ray.origin.x - pos.x) <= halfWidth && System.Math.Abs(ray.origin.y - pos.y) <= halfHeight;
                if (inside && pos.z >= ray.origin.z && pos.z < nearest)
                {
                    nearest = pos.z;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }
}

// Part of the plain stand-in for the Unity engine (headless): an orthographic camera projecting Screen.width x
// Screen.height pixels onto 2*orthographicSize world units of height around its position.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                return Headless.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var c = transform.position;
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3((position.x - c.x) / (2f * halfWidth) + 0.5f, (position.y - c.y) / (2f * halfHeight) + 0.5f, position.z - c.z);
        }
    }
}

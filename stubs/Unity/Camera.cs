// Stand-in for UnityEngine.Camera (engine stand-in, see README). Every camera is a simple orthographic one
// looking along +z, rotation ignored: the screen centre shows the camera's x/y, and the screen height spans
// 2 * orthographicSize world units; a screen point's z is the distance in front of the camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get { return System.Array.Find(FindObjectsOfType<Camera>(), c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        float unitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unitsPerPixel, eye.y + (position.y - Screen.height / 2f) * unitsPerPixel, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) / unitsPerPixel + Screen.width / 2f, (position.y - eye.y) / unitsPerPixel + Screen.height / 2f, position.z - eye.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), new Vector3(0f, 0f, 1f));
        }
    }
}

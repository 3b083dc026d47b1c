// Stand-in for the Unity engine's Camera (UnityEngine), written for this project's calls.
namespace UnityEngine
{
    // An orthographic camera at its transform's position, looking down +z.
    public class Camera : Behaviour
    {
        // Half the height of the view, in world units.
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);

        // Width over height of the screen.
        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // A world point to pixels from the screen's bottom-left corner; z is the distance in front
        // of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            float viewHeight = 2f * orthographicSize;
            float viewWidth = viewHeight * aspect;
            return new Vector3(
                (offset.x / viewWidth + 0.5f) * Screen.width,
                (offset.y / viewHeight + 0.5f) * Screen.height,
                offset.z);
        }
    }
}

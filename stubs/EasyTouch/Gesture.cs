// Stand-in for the touch input library's Gesture: what the host tells about one touch gesture when it
// raises it through EasyTouch's Raise hooks (where it is, and which UI object it is over).
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        /// <summary>The touch's position on the screen.</summary>
        public Vector2 position;

        /// <summary>Whether the touch is over a UI element.</summary>
        public bool isOverGui;

        /// <summary>The UI element under the touch, or null.</summary>
        public GameObject pickedUIElement;

        /// <summary>The world point under a screen position. Nothing is rendered here, so there is no camera
        /// projection: the screen position is taken as the world point (x, y, 0); a host gives positions in
        /// world units.</summary>
        public Vector3 GetTouchToWorldPoint(Vector2 screenPosition)
        {
            return new Vector3(screenPosition.x, screenPosition.y, 0f);
        }
    }
}

using UnityEngine;

namespace Misc
{
    public static class CameraUtils
    {
        /// <summary>
        /// The world rectangle that the main (orthographic) camera sees.
        /// </summary>
        public static Bounds GetCameraBounds()
        {
            Camera camera = Camera.main;
            float height = camera.orthographicSize * 2;
            Vector3 center = camera.transform.position;
            return new Bounds(new Vector3(center.x, center.y, 0), new Vector3(height * camera.aspect, height, 0));
        }
    }
}

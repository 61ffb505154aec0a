/*
 * Wraps Handheld.Vibrate so callers can make the device vibrate briefly.
 */
using UnityEngine;

namespace Misc
{
    public static class VibrationUtils
    {
        public static void Vibrate()
        {
            Handheld.Vibrate();
        }
    }
}

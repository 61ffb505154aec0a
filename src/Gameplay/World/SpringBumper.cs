/*
 * Passes its trigger entries to the SpringManager on this object or a parent, so a child collider
 * can fire the spring.
 */
using UnityEngine;

namespace Gameplay.World
{
    public class SpringBumper : MonoBehaviour
    {
        private SpringManager _spring;

        private void Awake()
        {
            _spring = GetComponentInParent<SpringManager>();
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            _spring.OnTriggerEnter2D(collider);
        }
    }
}

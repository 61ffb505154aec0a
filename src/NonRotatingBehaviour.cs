/*
 * Restores this object's Awake-time world rotation each LateUpdate, cancelling rotation inherited
 * from parents.
 */
using UnityEngine;

public class NonRotatingBehaviour : MonoBehaviour
{
    private Quaternion _startingRotation;

    private void Awake()
    {
        _startingRotation = transform.rotation;
    }

    private void LateUpdate()
    {
        transform.rotation = _startingRotation;
    }
}

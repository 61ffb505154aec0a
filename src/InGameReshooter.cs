/*
 * Swings the object about z between 0 and 70 degrees, and each call to GetCurrentRotation makes
 * the swing faster.
 */
using UnityEngine;

public class InGameReshooter : MonoBehaviour {

    private const float MinAngle = 0.0f;
    private const float MaxAngle = 70.0f;

    [SerializeField]
    private float _rotationSpeed;

    private bool _rotatingClockwise;
    private float _streak;
    private Quaternion _startRotation;

    private void Awake() {
        _rotatingClockwise = false;
        _streak = 1.0f;
       _startRotation = transform.rotation;
    }

    private void OnDisable() {
        transform.rotation = _startRotation;
    }

    private void Update() {
        transform.Rotate(Vector3.forward * _rotationSpeed * _streak * (!_rotatingClockwise ? 1 : -1));
        float angle = transform.rotation.eulerAngles.z;
        // eulerAngles.z lies between 0 and 360, so 355 becomes -5 and trips the lower limit.
        if (angle > 180.0f) {
            angle -= 360.0f;
        }
        if (angle > MaxAngle || angle < MinAngle) {
            _rotatingClockwise = !_rotatingClockwise;
        }
    }

    public Quaternion GetCurrentRotation() {
        // Streak starts at 1, so after the first read the swing runs at twice the base speed.
        _streak++;
        return transform.rotation;
    }
}

/*
 * Eases the camera after a 2D rigidbody given by SetTarget, zooming out as it climbs so the ground
 * stays in view. Awake records the starting position, size and view bottom that LateUpdate
 * measures against. FocusOnTarget and DefocusOnTarget choose between a close follow and the
 * default mode, and the default mode also moves and rescales the backgrounds.
 */
using UnityEngine;
using DG.Tweening;
using Misc;

public class CameraManager : MonoBehaviour {

    [SerializeField] 
    private float _topBottomMargin;
    [SerializeField] 
    private System.Collections.Generic.List<GameObject> _backgrounds;

    private Rigidbody2D _target;

    private Vector3 _startingPosition;
    private float _minOrthographicSize;
    private Camera _camera;
    private float _startingMinY;
    private float _heightFactor;
    private bool _focusedOnTarget;

    private void Awake() {
        _camera = Camera.main;
		// Screens narrower than 1.5 wide per unit of height, such as 4:3, get a larger fixed size,
		// which then becomes the minimum zoom.
		if ((float)Screen.width / Screen.height < 1.5f) {
			_camera.orthographicSize = 9.53f;
		}
        _startingPosition = transform.position;
        _minOrthographicSize = _camera.orthographicSize;
        Bounds cameraBounds = CameraUtils.GetCameraBounds();
        _startingMinY = cameraBounds.min.y;
        // Ratio of orthographic size to visible world height, which GetTargetSize uses to turn a
        // height span into an orthographic size.
        _heightFactor = _minOrthographicSize / cameraBounds.size.y;
    }

    public void SetTarget(Rigidbody2D target) {
        _target = target;
    }

    private void LateUpdate() {
        if (_target != null) {
            if (_focusedOnTarget) {
                // Lerp clamps its factor at 1, so at more than 0.1 s per frame the camera jumps
                // straight to the goal. Focused mode leads by 3 units and zooms toward size 5.
                transform.position = Vector3.Lerp(transform.position, 
										  new Vector3(_target.position.x + 3, _target.position.y,
                                                     _startingPosition.z), 
                                          10 * Time.deltaTime);
                _camera.orthographicSize = Mathf.Lerp(_camera.orthographicSize, 5, 8 * Time.deltaTime);
            } else {
                // Keeps the target a quarter of the view width left of center.
                transform.position = Vector3.Lerp(transform.position, 
                                                  new Vector3(_target.position.x + CameraUtils.GetCameraBounds().size.x / 4, 
                                                     GetMiddleYBetweenTargetAndGround(),
                                                     _startingPosition.z), 
                                                  10 * Time.deltaTime);
                SetBackgroundYAt(Mathf.Min(transform.position.y, 50));
                _camera.orthographicSize = Mathf.Lerp(_camera.orthographicSize, GetTargetSize(), 10 * Time.deltaTime);
                UpdateBackgroundSize();
            }
        }
    }

    private float GetMiddleYBetweenTargetAndGround() {
        // A target at 30 with a bottom of -10 and a margin of 2 gives 11, and the result is never
        // below the start height.
        return Mathf.Max((_target.transform.position.y + _startingMinY + _topBottomMargin) / 2, 
                         _startingPosition.y);
    }

    private float GetTargetSize() {
        // A target at 30 with a bottom of -10 and a margin of 2 gives a span of 44; with a factor
        // of 0.5 that is size 22, which is raised to the minimum if smaller.
        float size = _target.position.y - _startingMinY + _topBottomMargin * 2;
       
        return Mathf.Max(size * _heightFactor, _minOrthographicSize);
    }

    private void SetBackgroundYAt(float at) {
        foreach(GameObject background in _backgrounds) {
            Vector3 currentPosition = background.transform.position;
            background.transform.position = new Vector3(currentPosition.x, at, currentPosition.z);
        }
    }

    private void UpdateBackgroundSize() {
        Bounds cameraBounds = CameraUtils.GetCameraBounds();
        
        // Backgrounds stay at scale 1 until the view is wider than 580 units.
        float scale = Mathf.Max(cameraBounds.size.x / 580.0f, 1);
        foreach(GameObject background in _backgrounds) {
            background.transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    public void MoveForSkinMenuDisplay() {
        Vector3 screenPos = _camera.WorldToScreenPoint(_startingPosition);
        screenPos.x += Screen.width / 4.0f;

        transform.DOMove(_camera.ScreenToWorldPoint(screenPos), 
						 0.3f);
    }

    public void ResetCameraPosition() {
        transform.DOMove(_startingPosition, 0.3f);
    }

    public void FocusOnTarget() {
        _focusedOnTarget = true;
    }

    public void DefocusOnTarget() {
        _focusedOnTarget = false;
    }
}

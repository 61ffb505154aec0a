using DG.Tweening;
using UnityEngine;

namespace Gameplay.World
{
    /// <summary>
    /// A background layer that follows the camera by a factor: 1 moves with it, 0 stays put.
    /// </summary>
    public class Parallax : MonoBehaviour
    {
        [SerializeField] private float _factor;

        private Transform _camera;
        private Vector3 _startPosition;
        private Vector3 _cameraStartPosition;

        private void Start()
        {
            _camera = Camera.main.transform;
            _startPosition = transform.position;
            _cameraStartPosition = _camera.position;
        }

        private void LateUpdate()
        {
            Vector3 cameraMove = _camera.position - _cameraStartPosition;
            transform.position = new Vector3(_startPosition.x + cameraMove.x * _factor,
                _startPosition.y + cameraMove.y * _factor, _startPosition.z);
        }

        /// <summary>
        /// Fades the layer's sprites out over the duration, as the perfect-shot background fades in.
        /// </summary>
        public void EnterFever(float duration)
        {
            foreach (var spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
            {
                spriteRenderer.DOFade(0, duration);
            }
        }
    }
}

/*
 * Scales this object uniformly with its height, linearly from _minSize at _minSizeY to _maxSize at
 * _maxSizeY, clamped to those sizes outside that band.
 */
using UnityEngine;

namespace Gameplay.Player
{
    public class ScaleWithY : MonoBehaviour
    {
        [SerializeField] private float _minSize;
        [SerializeField] private float _maxSize;
        [SerializeField] private float _minSizeY;
        [SerializeField] private float _maxSizeY;
    
        void Update()
        {
            var scale = _minSize + (Mathf.Clamp((transform.position.y - _minSizeY ) / (_maxSizeY -_minSizeY  ),0f,1f)) * (_maxSize - _minSize);
            transform.localScale = new Vector3(scale,scale, scale);
        }
    }
}

/*
 * Keeps this object's position locked onto the scene's PlayerManager object, copying it in
 * LateUpdate after that frame's Update movement.
 */
using UnityEngine;

namespace Gameplay.Player
{
    public class FollowPlayerObject : MonoBehaviour
    {
        private Transform _playerTransform;
    
        private void Awake()
        {
            _playerTransform = FindObjectOfType<PlayerManager>().transform;
        }
    
    
        private void LateUpdate()
        {
            transform.position = _playerTransform.position;
        }
    }
}

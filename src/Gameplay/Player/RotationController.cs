/*
 * Drives this object's z rotation from a player body in one of three modes chosen by _type. It can
 * face along the body's velocity, copy the player's rotation outright, or add the player's
 * per-frame rotation change scaled by _factor. The factor mode keeps the player's previous
 * rotation between frames, seeded in Awake, so that each Update can measure a delta.
 */
using System;
using UnityEngine;

namespace Gameplay.Player
{
    public class RotationController : MonoBehaviour
    {
        public enum Type
        {
            WithVelocity,
            WithPhysics,
            WithFactor
        }
    
        [SerializeField] private Type _type;
        [SerializeField] private Rigidbody2D _playerBody;
        [SerializeField] private Transform _playerTransform;

        private Quaternion _startRotation;
        private Quaternion _previousRotation;

        [SerializeField] private float _factor = 1;
    
        private void Awake()
        {
            _startRotation = transform.rotation;
            if (_type == Type.WithFactor)
            {
                _previousRotation = _playerTransform.rotation;
            }
        }
    

        void Update()
        {
            if (_type == Type.WithVelocity)
            {
                // Negating the velocity when x is negative keeps the angle between -90 and 90
                // degrees, so the object follows the travel line without turning upside down; e.g.
                // velocity (-1, 1) gives atan2(-1, 1) = -45 degrees.
                var angle = (_playerBody.velocity.x >= 0 ? Mathf.Atan2(_playerBody.velocity.y,_playerBody.velocity.x): Mathf.Atan2(-_playerBody.velocity.y, -_playerBody.velocity.x));
                // The start rotation's z is added as an offset, so the authored orientation is
                // kept on top of the travel direction.
                transform.rotation = Quaternion.Euler(0,0, angle * Mathf.Rad2Deg + _startRotation.eulerAngles.z);
            }else if (_type == Type.WithPhysics)
            {
                transform.rotation = _playerTransform.rotation;
            } else if (_type == Type.WithFactor)
            {
                // Euler z is reported in 0..360, so a raw difference jumps by about 360 when the
                // player crosses zero; the three candidates give the same turn with and without
                // the wrap. E.g. previous 350, current 10: dz1 = -340, dz2 = -700, dz3 = 20, and
                // 20 is chosen.
                var dz1 = _playerTransform.rotation.eulerAngles.z - _previousRotation.eulerAngles.z;
                var dz2 = _playerTransform.rotation.eulerAngles.z - (_previousRotation.eulerAngles.z + 360) ;
                var dz3 = _playerTransform.rotation.eulerAngles.z - (_previousRotation.eulerAngles.z - 360) ;

                var currentDifference = dz1;
                if (Mathf.Abs(dz1) < Mathf.Abs(dz2) && Mathf.Abs(dz1) < Mathf.Abs(dz3))
                {
                    currentDifference = dz1;
                }else if (Mathf.Abs(dz2) < Mathf.Abs(dz1) && Mathf.Abs(dz2) < Mathf.Abs(dz3))
                {
                    currentDifference = dz2;
                }
                else
                {
                    // Ties between candidates also end up here and take dz3.
                    currentDifference = dz3;
                }
                
                transform.rotation = Quaternion.Euler(0,0, transform.rotation.eulerAngles.z + currentDifference * _factor);
                // Stored after applying, so the next frame measures only that frame's change.
                _previousRotation = _playerTransform.rotation;
            }
        }
    }
}

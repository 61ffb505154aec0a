/*
 * Reacts once to the player entering this water trigger. It plays the water sound, disables its
 * own collider, calls the player's FallIntoWater, then counts and saves the fall.
 */
using UnityEngine;

namespace Gameplay.World
{
    public class WaterTrigger : MonoBehaviour
    {
        private bool _hasTriggered;
    
        void OnTriggerEnter2D(Collider2D other)
        {
            // This flag and the disabled collider together stop repeated entries from counting
            // twice.
            if (_hasTriggered)
            {
                return;
            }
            PlayerManager player = other.GetComponent<PlayerManager>();
            if (player != null)
            {
                // We fell in the water!
                SoundsManager.Instance.Play(SoundsManager.Instance.WaterSoundSource);
                GetComponent<Collider2D>().enabled = false;
                _hasTriggered = true;
                player.FallIntoWater();
            
                Data.PlayerProgress.Instance.GetPlayerData().FallInWaterCount++;
                GameManager.Instance.SaveProgress();
            }
        }
    }
}

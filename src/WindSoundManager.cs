/*
 * Raises the wind volume with the player's height: y / 30, clamped to 0.1–1. So y = 15 gives 0.5,
 * and any y below 3 stays at 0.1.
 */
using UnityEngine;

public class WindSoundManager : MonoBehaviour
{
    private AudioSource _audio;
    private PlayerManager _player;

    private void Awake()
    {
        _audio = GetComponent<AudioSource>();
        _audio.volume = 0.1f;
    }

    private void Update()
    {
        if (_player != null)
        {
            _audio.volume = Mathf.Clamp(_player.transform.position.y / 30, 0.1f, 1);
        }
    }

    public void SetPlayer(PlayerManager player)
    {
        _player = player;
    }
}

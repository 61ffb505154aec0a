/*
 * Plays the game's shared AudioSources through a static instance that is set on Awake.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so if there are several instances, callers reach the one that
    /// woke last.
    /// </summary>
    public static SoundsManager Instance;

    public AudioSource ButtonClick;
    public AudioSource CoinsSound;
    public AudioSource WaterSoundSource;
    public AudioSource CannonCharge;
    public AudioSource CannonExplosion;
    public AudioSource CannonExplosionPerfect;
    public AudioSource PerfectShotSound;
    public AudioSource BallBounce;
    public AudioSource ObjectDestructionSound;

    private void Awake()
    {
        Instance = this;
    }

    public void Play(AudioSource source)
    {
        source.Play();
    }

    public void Play(AudioSource source, float volume, float pitch = 1f)
    {
        // Volume and pitch stay set on the source, so a later plain Play of that source keeps
        // them.
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }
}

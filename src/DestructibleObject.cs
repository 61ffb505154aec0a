/*
 * Breaks this object when the player hits it fast enough. It spawns tinted particles at the
 * contact point, vibrates, shakes the camera, plays a sound at a random pitch, adds a money bonus,
 * counts and saves the destruction, then destroys itself.
 */
using DG.Tweening;
using Misc;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class DestructibleObject : MonoBehaviour
{
    private const float MinForceToBreak = 30;

    [SerializeField] private ParticleSystem _destructionParticles;
[SerializeField] private Color _particlesColor;

    void OnCollisionEnter2D(Collision2D collision)
    {
if (collision.collider.GetComponent<PlayerManager>() != null)
{
    // The relative speed must exceed 30; slower player hits leave the object intact.
    if (collision.relativeVelocity.magnitude > MinForceToBreak)
    {
        // We broke this object!
        ParticleSystem particlesObject =
            Instantiate(_destructionParticles,
                collision.contacts.Length > 0 ? (Vector3) collision.contacts[0].point : transform.position,
                _destructionParticles.transform.rotation);
        ParticleSystem.MainModule main = particlesObject.main;
        main.startColor = _particlesColor;

        // Replaces the velocity the physics step left the player with by the impact's relative
        // velocity, so the hit does not slow it down.
        collision.rigidbody.velocity = Vector3.zero;
        collision.rigidbody.velocity = collision.relativeVelocity;
        VibrationUtils.Vibrate();

        Camera.main.DOShakePosition(0.5f, 0.5f);
        GameManager.Instance.ShowDestroyedObjectParticles();
        GameManager.Instance.MoneyBonus += 10;
        Data.PlayerProgress.Instance.GetPlayerData().TotalDestroyedObjects++;
        GameManager.Instance.SaveProgress();
        SoundsManager.Instance.Play(SoundsManager.Instance.ObjectDestructionSound,
            SoundsManager.Instance.ObjectDestructionSound.volume, Random.Range(0.5f, 2f));
        Destroy(gameObject);
    }
}
}
}

/*
 * Launches the player when it enters the spring's trigger, either directly or through a
 * SpringBumper, then ignores new entries for 0.85 seconds.
 */
using System.Collections;
using UnityEngine;

public class SpringManager : MonoBehaviour
{
    private const float SpringForce = 3;

    [SerializeField] private GameObject _springParticles;

    private Animator _animator;
    private bool _isCoolingDown;
    
    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (_isCoolingDown)
        {
            return;
        }
        PlayerManager player = collider.GetComponent<PlayerManager>();

        if (player != null)
        {
            _isCoolingDown = true;
            _animator.SetTrigger("AnimateSpring");
            Instantiate(_springParticles, transform.position, transform.rotation, transform);
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();
            Vector2 velocity = body.velocity;
            body.velocity = Vector2.zero;
            // Clears the velocity, then applies one impulse: the incoming velocity with its
            // vertical part flipped, times 0.66, plus (1, 2) times 3. For example, incoming (4,
            // -6) gives (2.64, 3.96) + (3, 6) = (5.64, 9.96).
            body.AddForce(Vector2.Reflect(velocity, Vector2.up) * 0.66f + (Vector2.up + Vector2.up + Vector2.right) * SpringForce, ForceMode2D.Impulse);
            StartCoroutine(CoolDownDelay());
        }
    }

    private IEnumerator CoolDownDelay()
    {
        yield return new WaitForSeconds(0.85f);
        _isCoolingDown = false;
    }  
}

/*
 * Controls the launched ball. On spawn it registers with the camera, planet, best-score and wind
 * systems, attaches the current skin and applies upgrade drag, bounciness and gravity. FixedUpdate
 * tracks the best height reached and, for one player cohort, opens a slow-motion reshoot window at
 * the apex after a perfect shot; OnReshooterTriggered grades the reshoot and applies its impulse.
 * Update checks speed every fourth frame and ends the game once the ball has stayed slow for 0.4
 * s, while FallIntoWater ends it at once. _isAsleep marks the finished state and gates both update
 * loops.
 */
using System.Collections;
using DG.Tweening;
using UI;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    private const float MinVelocityForBeingAsleep = 1.75f;
    private const float MaxDiveTimeSeconds = 2.5f;

    [SerializeField] private GameObject _perfectShootParticles;
    [SerializeField] private GameObject _okShootParticles;
    [SerializeField] private GameObject _shittyShootParticles;
    [SerializeField] private GameObject _diveTrail;
    [SerializeField] private GameObject _baseSkin;
    [SerializeField] private GameObject _perfectSkin;
    [SerializeField] private Transform _skinContainer;
    [SerializeField] private GameObject _splashParticles;
    [SerializeField] private GameObject _reshootWheel;
    [SerializeField] private GameObject _shootParticles;
    
    private Rigidbody2D _body;
    private Coroutine _stopMovingCoroutine;
    private Vector2 _playerSize;
    private bool _isAsleep;
    /// <summary>
    /// Frame counter cycling 0..3 so ground checks run every fourth frame.
    /// </summary>
    private int _raycastCoolDown;
    private bool _isPerfect;
    private InGameUi _inGameUi;
    private float _updateCooldown;
    /// <summary>
    /// Height at the previous physics step; negative infinity makes the next step count as not
    /// descending.
    /// </summary>
    private float _lastFrameY;
    /// <summary>
    /// Armed by a perfect shot or a perfect reshoot, and cleared at the first step where the ball
    /// descends.
    /// </summary>
    private bool _checkForRelaunch;
    private bool _reshooterDisplayed;
    private Tween _reshootTimeScaleTween;

    private void Awake()
    {
        _body = GetComponent<Rigidbody2D>();

        FindObjectOfType<CameraManager>().SetTarget(_body);
        FindObjectOfType<PlanetManager>().SetPlayer(transform);

        _inGameUi = FindObjectOfType<InGameUi>();
        _playerSize = GetComponentInChildren<SpriteRenderer>().bounds.size;
        // The skin is cloned, so the object returned by SkinsManager stays where it is.
        var ball = Instantiate(SkinsManager.Instance.GetCurrentBallSkin().gameObject);
        ball.transform.parent = _skinContainer;
        ball.transform.localPosition = Vector3.zero;
        ball.SetActive(true);

        _body.AddTorque(-5, ForceMode2D.Impulse);
        _diveTrail.SetActive(false);
        _body.drag *= Gameplay.Upgrades.Instance.GetLinearDragForCurrentLevel();
        // A new material is built instead of editing sharedMaterial, so the asset shared with
        // other bodies keeps its bounciness; friction is carried over.
        var material = new PhysicsMaterial2D
        {
            bounciness = _body.sharedMaterial.bounciness + Gameplay.Upgrades.Instance.GetBouncinessIncrementForCurrentLevel(),
            friction = _body.sharedMaterial.friction,
        };
        _body.sharedMaterial = material;
        // Worlds after the first get 20% stronger gravity.
        if (Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld > 0)
        {
            _body.gravityScale *= 1.2f;
        }

        FindObjectOfType<Gameplay.World.BestScoreManager>().SetPlayer(this);
        _inGameUi.UpdateDivingBarFill(1f);
        _lastFrameY = float.NegativeInfinity;
    }

    private void Start()
    {
        _reshootWheel.SetActive(false);
        WindSoundManager windSoundManager = FindObjectOfType<WindSoundManager>();
        if (windSoundManager != null)
        {
            windSoundManager.SetPlayer(this);
        }
    }

    private void FixedUpdate()
    {
        if (_isAsleep)
        {
            return;
        }

        var newHeight = transform.position.y;
        // A lower height than at the last step means the apex has passed. The flag is cleared even
        // when the cohort check fails, so one armed shot gives at most one reshoot.
        if (newHeight < _lastFrameY)
        {
            if (_checkForRelaunch && VoodooSauce.GetPlayerCohort() == "Multiple shots")
            {
                
                ReshootBall();
            }
            _checkForRelaunch = false;
        }

        _lastFrameY = newHeight;
        
        // Best height is checked and saved at most once every 0.5 s of game time.
        if (Time.time > _updateCooldown)
        {
            _updateCooldown = Time.time + 0.5f;
            if (Data.PlayerProgress.Instance.GetPlayerData().BestHeight < newHeight)
            {
                Debug.Log("New best height : " + newHeight);

                Data.PlayerProgress.Instance.GetPlayerData().BestHeight = newHeight;
                GameManager.Instance.SaveProgress();

            }

            GameManager.Instance.UpdateDistancePlayerStats();
        }
    }

    private void ReshootBall()
    {
        Debug.Log("Displaying the relauncher");
        _reshootWheel.SetActive(true);
        _reshooterDisplayed = true;
        FindObjectOfType<CameraManager>().FocusOnTarget();
        // Time scale is eased to 0.1, and after a further 0.2 s interval DismissReshooter closes
        // the window unless a trigger kills the sequence first.
        _reshootTimeScaleTween = DOTween.Sequence()
            .Append(DOTween.To(()=>Time.timeScale, x=>Time.timeScale = x, 0.1f, .2f).SetEase(Ease.InQuad).SetUpdate(true))
            .AppendInterval(.2f)
            .AppendCallback(DismissReshooter);
    }

    public void OnReshooterTriggered()
    {
        if (_reshooterDisplayed)
        {
            // Killing the sequence cancels the automatic dismissal; DismissReshooter is called
            // directly at the end instead.
            _reshootTimeScaleTween.Kill();
            var reshooter = GetComponentInChildren<InGameReshooter>();
            var angle = reshooter.GetCurrentRotation().eulerAngles.z;
            var factor = 1f;
            Debug.Log("Angle = " + angle);
            // Grades the reshooter's z angle with bands like the launcher's, but with a wider
            // perfect band of 37..47. Perfect gives 1.2, ok 0.9 and anything else 0.5. Only a
            // perfect reshoot arms another reshoot, and resetting _lastFrameY keeps the next step
            // from counting as descending.
            if (angle >= 37 && angle <= 47)
            {
                factor = 1.2f;
                SoundsManager.Instance.Play(SoundsManager.Instance.PerfectShotSound);
                _lastFrameY = float.NegativeInfinity;
                _checkForRelaunch = true;
            } else if (angle >= 27 && angle <= 60)
            {
                factor = 0.9f;
            }
            else
            {
                factor = 0.5f;
            }
            
            
            // The force uses only the launcher's base _maxForce, with no upgrade terms.
            _body.AddForce(reshooter.transform.right * factor * FindObjectOfType<LauncherDirectionManager>().GetMaxForce(), ForceMode2D.Impulse);
            SoundsManager.Instance.Play(factor > 1
                ? SoundsManager.Instance.CannonExplosionPerfect
                : SoundsManager.Instance.CannonExplosion);
            Instantiate(_shootParticles, transform.position, Quaternion.identity);
            DismissReshooter();
        }
    }
    

    private void DismissReshooter()
    {
        _reshooterDisplayed = false;
        _reshootWheel.SetActive(false);
        // Time scale eases back to 1.6, the launcher's post-shot value, and the tween replaces the
        // stored sequence.
        _reshootTimeScaleTween = DOTween.To(() => Time.timeScale, x => Time.timeScale = x, 1.6f, .2f).SetEase(Ease.InQuad).SetUpdate(true);
        FindObjectOfType<CameraManager>().DefocusOnTarget();
    }

    private void Update()
    {
        if (_isAsleep)
        {
            return;
        }
        _raycastCoolDown = (_raycastCoolDown + 1) % 4;
        if (_raycastCoolDown != 0)
        {
            return;
        }
        var raycastHit2D = Physics2D.Raycast(transform.position, Vector3.down, 1000000f, LayerMask.GetMask("Ground"));
        // Measures from the ball's bottom edge to the ground hit below; within 1 unit, angular
        // drag rises to 5 to damp rolling. A missed ray leaves point at zero, so distance is then
        // taken to the world origin.
        var distanceToGround = Vector3.Distance(transform.position + Vector3.down * _playerSize.y/2, raycastHit2D.point);
        _body.angularDrag = distanceToGround < 1f ? 5f : 0.05f;

        // A kinematic body, as after falling into water, skips the stop check.
        if (_body.isKinematic)
        {
            return;
        }

        var velocity = _body.velocity;
        float magnitude = velocity.magnitude;
        // A slow reading starts one 0.4 s countdown and speeding back up cancels it; a speed
        // exactly at the threshold does neither.
        if (magnitude < MinVelocityForBeingAsleep && _stopMovingCoroutine == null)
        {
            _stopMovingCoroutine = StartCoroutine(CheckStopMovingCoroutine());
        }
        else if (magnitude > MinVelocityForBeingAsleep && _stopMovingCoroutine != null)
        {
            StopCoroutine(_stopMovingCoroutine);
            _stopMovingCoroutine = null;
        }
    }

    public void SetShootQuality(LauncherDirectionManager.ShootType shootType)
    {
        if (shootType == LauncherDirectionManager.ShootType.Perfect)
        {

            Instantiate(_perfectShootParticles, transform.position, Quaternion.identity, transform);
            GameManager.Instance.ShowPerfectText();
            _perfectSkin.SetActive(true);
            _baseSkin.SetActive(false);
            Camera.main.backgroundColor = new Color(0.0549019607843137f, 0, 0.2f);
            _isPerfect = true;
            // Only a perfect launch arms the reshoot check.
            _checkForRelaunch = true;
        }

        if (shootType == LauncherDirectionManager.ShootType.Ok)
        {
            Instantiate(_okShootParticles, transform.position, Quaternion.identity, transform);
        }

        if (shootType == LauncherDirectionManager.ShootType.Bad)
        {
            Instantiate(_shittyShootParticles, transform.position, Quaternion.identity, transform);
        }
    }

    public bool IsPerfect()
    {
        return _isPerfect;
    }

    private void OnCollisionEnter2D(Collision2D collision2D)
    {
        GameManager.Instance.ShowFastForwardButton();
        // Bounce volume scales with impact speed and is full at 30 or more; e.g. 15 plays at 0.5.
        SoundsManager.Instance.Play(SoundsManager.Instance.BallBounce, Mathf.Min(collision2D.relativeVelocity.magnitude / 30f, 1f));
    }

    /// <summary>
    /// Completes only if Update has not cancelled it within 0.4 s; turning simulation off freezes
    /// the ball where it stopped.
    /// </summary>
    IEnumerator CheckStopMovingCoroutine()
    {
        yield return new WaitForSeconds(0.4f);
        _isAsleep = true;
        _body.simulated = false;
        FindObjectOfType<GameManager>().GameFinished();
    }
    
    /// <summary>
    /// Ends the run at once, without the stop countdown. The body is stopped and made kinematic,
    /// drawn at sorting order 29 and tweened 2 units down over 4 s.
    /// </summary>
    public void FallIntoWater()
    {
        _isAsleep = true;

        Instantiate(_splashParticles, transform.position, _splashParticles.transform.rotation);
        _body.velocity = Vector2.zero;
        _body.angularVelocity = 0f;
        _body.isKinematic = true;
        GetComponentInChildren<SpriteRenderer>().sortingOrder = 29;
        transform.DOMove(transform.position + Vector3.down * 2f, 4f);
        FindObjectOfType<GameManager>().GameFinished();
    }
}

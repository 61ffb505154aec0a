/*
 * Swings a launcher back and forth between serialized angle limits until a launch. It then grades
 * the launcher's angle relative to its parent as Perfect, Ok or Bad, and fires a ball prefab with
 * an impulse scaled by that grade and by upgrade values. A Perfect grade first runs a half-second
 * effect sequence inside a coroutine before the shot: animation, particles, background fade,
 * parallax fever, slowdown, camera shake and zoom, and a saved perfect count. _stopRotation both
 * halts the swing and blocks repeat launches, and only Awake sets it back to false.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Gameplay.World;
using Misc;
using UnityEngine;

public class LauncherDirectionManager : MonoBehaviour
{

    /// <summary>
    /// Angle bands in degrees, measured relative to the parent; the perfect band 39..47 lies inside
    /// the ok band 27..60.
    /// </summary>
    private const float minOkAngle = 27;
    private const float maxOkAngle = 60;
    private const float minPerfectAngle = 39;
    private const float maxPerfectAngle = 47;
    public enum ShootType
    {
        Perfect,
        Ok,
        Bad,
    }
    [SerializeField] private float _minAngle;
    [SerializeField] private float _maxAngle;
    [SerializeField] private float _rotationSpeed;
    [SerializeField] private float _maxForce;
    [SerializeField] private GameObject _shootParticles;
    [SerializeField] private GameObject _ballPrefab;
    [SerializeField] private Transform _ballSkinContainer;
    [SerializeField] private GameObject _arrow;
    [SerializeField] private GameObject _powerWheel;
    [SerializeField] private Animator _cannonAnimator;
    [SerializeField] private List<GameObject> _perfectCannonParticles;
    [SerializeField] private bool _showBallOnlyForPreview;

    private bool _rotatingClockwise;
    private bool _stopRotation;

    private void Awake()
    {
        _rotatingClockwise = false;
        _stopRotation = false;
    }

    public float GetMaxForce()
    {
        return _maxForce;
    }

    private void Update()
    {
        if (_stopRotation)
        {
            return;
        }

        // _rotationSpeed is applied as degrees per frame, since no delta time is used.
        transform.Rotate(Vector3.forward * _rotationSpeed * (_rotatingClockwise ? -1 : 1));
        var z = transform.rotation.eulerAngles.z;
        // Euler z comes back in 0..360, so values above 180 are mapped to negatives so they can
        // compare against limits below zero; e.g. 350 becomes -10.
        if (z > 180)
        {
            z -= 360;
        }
        // The direction flips only after a limit has been passed, so the angle can overshoot by up
        // to one frame's step before turning back.
        if (z > _maxAngle || z < _minAngle)
        {
            _rotatingClockwise = !_rotatingClockwise;
        }
    }

    /// <summary>
    /// Clears any skin already in the container, then reparents the given object into it at the
    /// container's origin. When _showBallOnlyForPreview is set, non-preview calls only clear. The
    /// local scale is saved before reparenting and reapplied, because assigning parent keeps world
    /// scale and would otherwise change it.
    /// </summary>
    public void UpdateBallSkin(GameObject ballSkin, bool isPreview = false)
    {
        foreach (Transform child in _ballSkinContainer)
        {
            Destroy(child.gameObject);
        }

        if (!isPreview && _showBallOnlyForPreview)
        {
            return;
        }
        Vector3 localScale = ballSkin.transform.localScale;
        ballSkin.transform.parent = _ballSkinContainer;
        ballSkin.transform.localPosition = Vector3.zero;
        ballSkin.transform.localScale = localScale;
        ballSkin.SetActive(true);
    }

    public void LaunchBall()
    {
        // A launch is accepted only once, because the same flag also stops the swing.
        if (_stopRotation)
        {
            return;
        }

        _stopRotation = true;

        float globalAngle = transform.rotation.eulerAngles.z;
        globalAngle = globalAngle > 180 ? globalAngle - 360 : globalAngle;
        // Subtracting the parent's z grades the angle relative to the launcher base, so a tilted
        // parent does not shift the bands; e.g. global 50 with parent 5 gives 45, Perfect.
        float parentAngle = transform.parent.rotation.eulerAngles.z;
        parentAngle = parentAngle > 180 ? parentAngle - 360 : parentAngle;

        var realAngle = globalAngle - parentAngle;

        // Bad shots use 0.8 of the force, Ok 1.0 and Perfect 1.1.
        var forceFactor = .8f;
        var shootType = ShootType.Bad;
        if (realAngle >= minPerfectAngle && realAngle <= maxPerfectAngle)
        {
            forceFactor = 1.1f;
            Debug.Log("Perfect!");
            shootType = ShootType.Perfect;

        } else if (realAngle >= minOkAngle && realAngle <= maxOkAngle)
        {
            forceFactor = 1;
            shootType = ShootType.Ok;
        }
        StartCoroutine(ShootCoroutine(forceFactor, shootType)); 
    
    }

    /// <summary>
    /// Non-perfect shots reach Shoot in the same frame. Perfect shots wait 0.5 s of scaled time
    /// first, and because the time scale is being eased down to 0.5, the wait lasts longer in real
    /// time.
    /// </summary>
    IEnumerator ShootCoroutine(float forceFactor, ShootType shootType)
    {
        if (shootType == ShootType.Perfect)
        {
            _cannonAnimator.SetTrigger("PlayPerfectAnimation");
            foreach (var particle in _perfectCannonParticles)
            {
                particle.SetActive(true);
            }
            SoundsManager.Instance.Play(SoundsManager.Instance.CannonCharge);
            ThemeManager.Instance.GetPerfectBg().SetActive(true);
            var spriteRenderers = ThemeManager.Instance.GetPerfectBg().GetComponentsInChildren<SpriteRenderer>();
            foreach (var spriteRenderer in spriteRenderers)
            {
                // Snapping alpha to 0 before fading makes the background fade in from transparent
                // on every perfect shot.
                spriteRenderer.DOFade(0,0);
                spriteRenderer.DOFade(1, .5f);
            }


            var parallaxItems = FindObjectsOfType<Parallax>();

            foreach (var parallaxItem in parallaxItems)
            {
                parallaxItem.EnterFever(.5f);
            }
            // SetUpdate(true) runs the tween on unscaled time, so it completes at its set pace
            // even while it is lowering the time scale.
            DOTween.To(()=>Time.timeScale, x=>Time.timeScale = x, 0.5f, .2f).SetEase(Ease.InQuad).SetUpdate(true);
            Camera mainCamera = Camera.main;
            mainCamera.DOShakePosition(0.3f, .15f, 40, 90, false).SetEase(Ease.InCubic).
                SetDelay(.2f);
            mainCamera.DOOrthoSize(mainCamera.orthographicSize * .8f, .5f).SetEase(Ease.InQuad);
            yield return new WaitForSeconds(.5f);
            // After the wait the normal background is hidden, leaving the perfect background
            // showing.
            ThemeManager.Instance.GetBg().SetActive(false);
            VibrationUtils.Vibrate();
            foreach (var particle in _perfectCannonParticles)
            {
                particle.SetActive(false);
            }

            // The perfect count is incremented and saved right away.
            Data.PlayerProgress.Instance.GetPlayerData().TotalPerfectsCount++;
            GameManager.Instance.SaveProgress();

            SoundsManager.Instance.Play(SoundsManager.Instance.PerfectShotSound);
        }
        Shoot(forceFactor, shootType);
        foreach (Transform child in _ballSkinContainer)
        {
            Destroy(child.gameObject);
        }

        // Every shot ends with time scale 1.6, which also ends the Perfect slowdown.
        Time.timeScale = 1.6f;

    }

    public void PlayPerfectAnimation()
    {
        _cannonAnimator.SetTrigger("PlayPerfectAnimation");

    }

    private void OnDisable()
    {
        // Rebind resets the animator to its default state, so a perfect animation in progress does
        // not carry over when the launcher is enabled again.
        _cannonAnimator.Rebind();
    }

    private void Shoot(float forceFactor, ShootType shootType)
    {
        var ball = Instantiate(_ballPrefab, transform.position, Quaternion.identity);
        // The impulse runs along the launcher's right axis: (base force + upgrade increment) ×
        // grade factor × upgrade force factor. E.g. base 10, increment 2, Perfect 1.1 and upgrade
        // factor 1 give 13.2.
        ball.GetComponent<Rigidbody2D>().AddForce(transform.right * (_maxForce + Gameplay.Upgrades.Instance.GetThrowForceIncrementForCurrentLevel())* forceFactor * Gameplay.Upgrades.Instance.GetForceFactorForCurrentLevel(), ForceMode2D.Impulse);
        ball.GetComponent<PlayerManager>().SetShootQuality(shootType);
        Debug.Log("Force : "  + (_maxForce + Gameplay.Upgrades.Instance.GetThrowForceIncrementForCurrentLevel()));
        SoundsManager.Instance.Play(shootType == ShootType.Perfect
            ? SoundsManager.Instance.CannonExplosionPerfect
            : SoundsManager.Instance.CannonExplosion);
        Instantiate(_shootParticles, transform.position, Quaternion.identity);
        // The aiming arrow and power wheel are hidden once the ball is out.
        _arrow.SetActive(false);
        _powerWheel.SetActive(false);
    }
}

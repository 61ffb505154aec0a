/*
 * Moves the planet with the player's horizontal travel and rotates it by the matching arc angle,
 * so the surface under the player turns as it travels. Once the game is Started, it reports
 * floor(delta * 4) as the score and counts each full revolution into saved progress. Nothing
 * happens until SetPlayer has been called.
 */
using UnityEngine;

public class PlanetManager : MonoBehaviour
{
    private Transform _player;
    private Vector3 _startPosition;
    private Vector3 _playerStartPosition;
    private GameManager _game;
    private int _revolutionsAroundWorldCount;
    private float _planetRadius;

    void Awake()
    {
        _startPosition = transform.position;
        _game = FindObjectOfType<GameManager>();
        _planetRadius = GetComponentInChildren<MapGenerator>().PlanetRadius;
        _revolutionsAroundWorldCount = 0;
    }

    public void SetPlayer(Transform player)
    {
        _player = player;
        _playerStartPosition = player.position;
    }

    void FixedUpdate()
    {
        if (_player == null)
        {
            return;
        }
        float delta = _player.position.x - _playerStartPosition.x;
        transform.position = new Vector3(_startPosition.x + delta, _startPosition.y, _startPosition.z);
        // Arc length over radius gives the angle. With radius 10, moving 5 units turns the planet
        // about 28.6 degrees.
        transform.rotation = Quaternion.Euler(0, 0, delta / _planetRadius * Mathf.Rad2Deg);

        if (_game.GetCurrentState() != GameManager.GameState.Started)
        {
            return;
        }

        int score = (int) (Mathf.Floor(delta * 4));
        _game.UpdatePlayerScore(score);
        if (GetPlayerRevolutionCountAroundWorld() > _revolutionsAroundWorldCount)
        {
            _revolutionsAroundWorldCount++;
            Debug.Log("One revolution complete!");
            Data.PlayerProgress.Instance.GetPlayerData().AroundTheWorldCount ++;
            GameManager.Instance.SaveProgress();
        }
    }

    /// <summary>
    /// Squares the revolution count plus one: 0 revolutions give 1, and 2 give 9.
    /// </summary>
    public int GetRewardFactor()
    {
        return (int) Mathf.Pow(GetPlayerRevolutionCountAroundWorld() + 1, 2);
    }

    private int GetPlayerRevolutionCountAroundWorld()
    {
        float delta = transform.position.x - _startPosition.x;
        // Integer division of rounded values. With radius 10 the circumference rounds to 63, so
        // 130 units counts as 2 revolutions.
        return Mathf.RoundToInt(delta) / Mathf.RoundToInt(2 * Mathf.PI * _planetRadius);
    }
}

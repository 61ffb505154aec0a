/*
 * Tracks the run's distance against the stored best for the current world and shows a marker on
 * the planet surface at the old best. Start reads the planet radius and the best, and SetPlayer
 * must then supply the player, whose start x becomes distance zero. FixedUpdate scores the
 * distance, raises the running best, and shows the marker only near the old best. SaveBestScore
 * writes the running best back if it is higher.
 */
using UnityEngine;

namespace Gameplay.World
{
    public class BestScoreManager : MonoBehaviour
    {
        [SerializeField] private GameObject _bestGameObject;
    
        private Transform _player;
        private float _planetRadius;
        private float _playerStartPosition;
        private float _bestDistanceAtStartup;
        private bool _displayed;
        private GameObject _bestMarker;
        private float _currentBest;
    
        void Start()
        {
            _planetRadius = FindObjectOfType<PlanetManager>().GetComponentInChildren<MapGenerator>().PlanetRadius;
            _bestDistanceAtStartup = Upgrades.Instance.GetBest();
            // A best below 1 means no earlier run. No marker is created, and _displayed stays
            // true, so FixedUpdate never tries to show one.
            if (_bestDistanceAtStartup < 1)
            {
                _displayed  = true;
                return;
            }
        
            _currentBest = Upgrades.Instance.GetBest();
            DisplayBestScoreMarker();
        }

        public void SetPlayer(PlayerManager player)
        {
            _player = player.transform;
            _playerStartPosition = player.transform.position.x;
        }

        void FixedUpdate()
        {
            if (_player == null)
            {
                return;
            }
    
            // Uses the same scale as the score, 4 units per world unit, so moving 2.5 world units
            // gives 10.
            float currentDistance = Mathf.Floor((_player.position.x - _playerStartPosition) * 4);
            if (currentDistance > _currentBest)
            {
                _currentBest = currentDistance;
                // The new-best notice fires only when an earlier best exists.
                if (_bestDistanceAtStartup > 0)
                {
                    GameManager.Instance.ShowNewBest();
                }
            }
            
            // With an old best of 500, the marker shows while the floored distance is 401 to 599
            // and hides outside that range.
            if (!_displayed && currentDistance + 100 > _bestDistanceAtStartup && currentDistance - 100 < _bestDistanceAtStartup)
            {
                _bestMarker.SetActive(true);
            }
            else if (_bestMarker)
            {
                _bestMarker.SetActive(false);
            }
        }

        private void DisplayBestScoreMarker()
        {
            float worldCircumference =  Mathf.PI * 2 * _planetRadius;
            // Converts the best back to world units by dividing by 4, wraps it to one
            // circumference, and turns it into an angle measured clockwise from the top (90
            // degrees) of the planet.
            float angle = (_bestDistanceAtStartup / 4 % worldCircumference) / worldCircumference * -360 + 90;
            PlanetManager planet = FindObjectOfType<PlanetManager>();
            Vector3 planetPosition = planet.transform.position;
            _bestMarker = Instantiate(_bestGameObject,
                new Vector3(planetPosition.x + 
                            Mathf.Cos(angle*Mathf.Deg2Rad) * _planetRadius ,
                            planetPosition.y +
                            Mathf.Sin(angle*Mathf.Deg2Rad) * _planetRadius, 0), 
                Quaternion.Euler(0, 0, angle - 90), planet.transform);
            _bestMarker.SetActive(false);
        }

        public void SaveBestScore()
        {
            if (_currentBest > Upgrades.Instance.GetBest())
            {
                if (Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld > 0)
                {
                    Data.PlayerProgress.Instance.GetPlayerData().BestScore2 = _currentBest;
                }
                else
                {
                    Data.PlayerProgress.Instance.GetPlayerData().BestScore = _currentBest;
                }
                GameManager.Instance.SaveProgress();
            }    
        }
    }
}

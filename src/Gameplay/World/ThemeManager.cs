/*
 * Shows the planet, parallax and background objects for the saved world, and swaps them when the
 * world changes. Each list is indexed by world number. Awake activates only the entries that match
 * CurrentWorld. SwitchWorld hides the old world's objects, including its perfect background,
 * stores and saves the new world, then shows its planet, parallax and plain background.
 */
using System.Collections.Generic;
using UnityEngine;

using Data;
namespace Gameplay.World
{
    public class ThemeManager : MonoBehaviour
    {
        public static ThemeManager Instance;
    
        [SerializeField] private List<GameObject> _planets;
        [SerializeField] private List<GameObject> _parallaxes;
        [SerializeField] private List<GameObject> _backgrounds;
        [SerializeField] private List<GameObject> _perfectBackgrounds;

        private void Awake()
        {
            Instance = this;
            int currentWorld = PlayerProgress.Instance.GetPlayerData().CurrentWorld;
            // Awake does not touch _perfectBackgrounds, so their starting state is not set here.
            for (int i = 0; i < _planets.Count; i++)
            {
                _planets[i].SetActive(i == currentWorld);
            }
            for (int i = 0; i < _parallaxes.Count; i++)
            {
                _parallaxes[i].SetActive(i == currentWorld);
            }
            for (int i = 0; i < _backgrounds.Count; i++)
            {
                _backgrounds[i].SetActive(i == currentWorld);
            }
        }

        public void SwitchWorld(int newWorld)
        {
            int current = PlayerProgress.Instance.GetPlayerData().CurrentWorld;
            _planets[current].SetActive(false);
            _planets[newWorld].SetActive(true);
            _parallaxes[current].SetActive(false);
            _parallaxes[newWorld].SetActive(true);
            // GetBg and GetPerfectBg read CurrentWorld. They must run before it changes to hide
            // the old world's backgrounds, and after it changes to show the new one.
            GetBg().SetActive(false);
            GetPerfectBg().SetActive(false);
            PlayerProgress.Instance.GetPlayerData().CurrentWorld = newWorld;
            GameManager.Instance.SaveProgress();
            GetBg().SetActive(true);
        }

        public GameObject GetBg()
        {
            return _backgrounds[PlayerProgress.Instance.GetPlayerData().CurrentWorld];
        }

        public GameObject GetPerfectBg()
        {
            return _perfectBackgrounds[PlayerProgress.Instance.GetPlayerData().CurrentWorld];
        }
    }
}

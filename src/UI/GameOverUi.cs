using EmptyGame.Misc;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The screen at the end of a game: the score and the money earned. Its restart button calls
    /// GameManager.RestartGame.
    /// </summary>
    public class GameOverUi : MonoBehaviour
    {
        [SerializeField]
        private Text _scoreText;
        [SerializeField]
        private Text _moneyText;

        public void Show(int score, float money)
        {
            _scoreText.text = BigNumberFormatter.MinifyNumber(score) + "ft";
            _moneyText.text = "+$" + BigNumberFormatter.MinifyNumber(money);
            gameObject.SetActive(true);
        }
    }
}

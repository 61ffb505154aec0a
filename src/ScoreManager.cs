/// <summary>
/// Holds the run's score and sends it, together with the current money from Upgrades, to the
/// in-game UI when constructed and after each change.
/// </summary>
public class ScoreManager
{
    private readonly UI.InGameUi _inGameUi;
    private int _score;

    public ScoreManager(UI.InGameUi inGameUi) 
    {
        _inGameUi = inGameUi;
        _score = 0;
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        _inGameUi.UpdateDisplay(_score, Gameplay.Upgrades.Instance.GetMoney());
    }

    public void IncrementScore(int increment)
    {
        _score += increment;
        UpdateDisplay();
    }

    public void IncrementScore()
    {
        IncrementScore(1);
    }

    /// <summary>
    /// Replaces the score rather than adding to it, and still refreshes the display.
    /// </summary>
    public void SetScore(int score)
    {
        _score = score;
        UpdateDisplay();
    }

    public int GetScore()
    {
        return _score;
    }
}

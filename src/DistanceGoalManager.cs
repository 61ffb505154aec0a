/*
 * Tracks the run's best distance against a stepped goal read from saved player data, and drives a
 * progress bar and a one-time goal-reached display. At the end of a game the caller checks
 * HasFulfilledGoal and then calls IncrementGoalStep, which stores and saves the next step.
 */
using UnityEngine;
using UnityEngine.UI;
using Data;
using EmptyGame.Misc;

public class DistanceGoalManager : MonoBehaviour {

	public static int DistanceToUnlockNewWorld = 5000;

    [SerializeField]
    private Text _goalText;
    [SerializeField]
    private Slider _goalProgressBar;
    [SerializeField]
    private GameObject _goalReachedDisplay;

    private int _goalStep;
    private int _currentDistance;
    private bool _hasGoalReachedBeenDisplayed;

    private void Start() {
        _goalStep = PlayerProgress.Instance.GetPlayerData().CurrentGoalStep;
        UpdateGoalLabel();
    }

    public void UpdateCurrentDistance(int distance) {
        // Smaller distances are ignored, so the bar never moves back within a run.
        if (distance < _currentDistance) {
            return;
        }
        _currentDistance = distance;

        _goalProgressBar.value = GetGoalCompletion();

        if (HasFulfilledGoal() && !_hasGoalReachedBeenDisplayed) {
            _hasGoalReachedBeenDisplayed = true;
            _goalReachedDisplay.SetActive(true);
        }
    }

    public bool HasFulfilledGoal() {
        // The comparison is strictly greater, so a distance equal to the goal does not count.
        return _currentDistance > GetCurrentStepGoal();
    }

    public void IncrementGoalStep() {
        _goalStep++;

        PlayerProgress.Instance.GetPlayerData().CurrentGoalStep = _goalStep;
        GameManager.Instance.SaveProgress();
    }
  
    private void UpdateGoalLabel() {
        _goalText.text = BigNumberFormatter.MinifyNumber(GetCurrentStepGoal()) + string.Empty;
    }

    public float GetGoalCompletion() {
        // For example, 300 against a 500 goal gives 0.6, and the result is capped at 1.
        return Mathf.Min(_currentDistance / (GetCurrentStepGoal() * 1.0f), 1);
    }

    // Stairs
    // 250/500 + 1000X
    public int GetCurrentStepGoal() {
        if (_goalStep == 0) {
            return 250;
        } else if (_goalStep == 1) {
            return 500;
        } else {
            // Step 2 gives 1000 and step 3 gives 2000.
            return (_goalStep - 1) * 1000;
        }
    }
}

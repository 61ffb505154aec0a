/*
 * Checks the number shortening and the distance goals. Each goal step is saved and the scene
 * reloaded to read the goal text, and then the goal manager is fed distances directly.
 */
using EmptyGame.Misc;
using Xunit;

public class RulesTests : GameTest
{
    /// <summary>
    /// 999.9 gives 999, not 1000, so values are cut rather than rounded. A whole value drops its
    /// decimal (1K), and T is the largest suffix (3e15 gives 3000T).
    /// </summary>
    [Theory]
    [InlineData(999.9, "999")]
    [InlineData(1000, "1K")]
    [InlineData(1234, "1.2K")]
    [InlineData(2900, "2.9K")]
    [InlineData(1.5e9, "1.5B")]
    [InlineData(3e15, "3000T")]
    public void BigNumbersAreShortenedToOneDecimalAndASuffix(double number, string expected)
    {
        Assert.Equal(expected, BigNumberFormatter.MinifyNumber(number));
    }

    [Fact]
    public void DistanceGoalsClimb250Then500ThenAThousandAStep()
    {
        foreach (var (step, goal) in new[] { (0, "250"), (1, "500"), (2, "1K"), (4, "3K") })
        {
            Data.CurrentGoalStep = step;
            GameManager.Instance.SaveProgress();
            Load();
            Assert.Equal(goal, Text("GoalText"));
        }

        var goals = Find<DistanceGoalManager>();
        // Step 4's goal is 3000, which needs a distance strictly above it. Once fulfilled, a later
        // smaller distance keeps it fulfilled.
        goals.UpdateCurrentDistance(3000);
        Assert.False(goals.HasFulfilledGoal());
        Assert.False(Active("GoalReachedText"));
        goals.UpdateCurrentDistance(3001);
        Assert.True(goals.HasFulfilledGoal());
        Assert.True(Active("GoalReachedText"));
        Assert.Equal(1, goals.GetGoalCompletion());
        goals.UpdateCurrentDistance(10);
        Assert.True(goals.HasFulfilledGoal());
    }
}

/*
 * Plays shots in the Game scene and checks the flight rules by their visible effects: shot quality
 * by cannon angle, the score in feet and goals, the money paid at game over, the best-score
 * marker, springs and water, revolutions around the planet, the locked second world and the
 * reshoot cohort. Each test fires with Shoot. It then either steps frames until a condition shows,
 * or moves the ball's transform directly (or through DropBallOn) to reach an obstacle or a
 * distance without waiting out the flight. PlayUntilOver then runs the game to its finished state.
 */
using System.Globalization;
using Gameplay;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// Each row pairs an angle with the expected quality and force factor: 43 degrees is perfect at
    /// 1.1, 30 is ok at 1, and 15 is bad at 0.8. The expected launch velocity is 25 times the
    /// factor along the angle, so 30 degrees gives (21.651, 12.5).
    /// </summary>
    [Theory]
    [InlineData(43f, LauncherDirectionManager.ShootType.Perfect, 1.1f)]
    [InlineData(30f, LauncherDirectionManager.ShootType.Ok, 1f)]
    [InlineData(15f, LauncherDirectionManager.ShootType.Bad, 0.8f)]
    public void ShotQualityFollowsTheCannonAngle(float angle, LauncherDirectionManager.ShootType expected, float forceFactor)
    {
        Shoot(angle);
        // A perfect shot leaves no ball right after the tap, so frames are stepped until the ball
        // appears. By then the Hills0 sprite must be fully transparent.
        if (expected == LauncherDirectionManager.ShootType.Perfect)
        {
            Assert.Null(Find<PlayerManager>());
            while (Find<PlayerManager>() == null)
            {
                EngineLoop.Frame();
            }
            Assert.Equal(0, GameObject.Find("Hills0").GetComponent<SpriteRenderer>().color.a, 3); // the parallax faded out
        }

        var ball = Find<PlayerManager>();
        var direction = Quaternion.Euler(0, 0, angle) * Vector3.right;
        Assert.Equal(expected == LauncherDirectionManager.ShootType.Perfect, ball.IsPerfect());
        Assert.Equal(25f * forceFactor * direction.x, Ball.velocity.x, 3);
        Assert.Equal(25f * forceFactor * direction.y, Ball.velocity.y, 3);
        // Only the perfect shot adds to the kept perfect count.
        Assert.Equal(expected == LauncherDirectionManager.ShootType.Perfect ? 1 : 0, Data.TotalPerfectsCount);
    }

    [Fact]
    public void TheFlightIsScoredInFeetAndAFulfilledGoalStepsOn()
    {
        var scoreText = GameObject.Find("ScoreText");
        Assert.Equal("250", Text("GoalText"));
        Shoot(50);
        // Click finds its button by name, and an inactive object cannot be found, so frames are
        // stepped until the fast-forward button is active.
        while (!Active("FastForwardButton"))
        {
            EngineLoop.Frame();
        }
        Click("FastForwardButton");
        Assert.Equal(2.5f, Time.timeScale);
        PlayUntilOver();

        // The score text can carry thousands separators, such as 1,234ft, so it is parsed with
        // AllowThousands under the invariant culture.
        var score = int.Parse(scoreText.GetComponent<UnityEngine.UI.Text>().text.Replace("ft", ""), NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
        Assert.True(score > 250, "score " + score);
        Assert.Equal(score + "ft", Text("GameOverScoreText"));
        // Passing the 250 goal moves the goal step to 1, so after a restart and the 0.6 s cooldown
        // the goal shown is 500.
        Assert.Equal(1, Data.CurrentGoalStep);
        Click("RestartButton");
        EngineLoop.Run(0.6f);
        Assert.Equal("500", Text("GoalText"));
    }

    [Fact]
    public void GameOverPaysTheScoreAndTheBonusAndRestartKeepsTheMoney()
    {
        // A shot at 30 degrees followed by a drop at speed 40 onto Crate0 destroys the crate and
        // adds a money bonus of 10.
        Shoot(30);
        DropBallOn("Crate0", 40);
        Assert.Null(GameObject.Find("Crate0"));
        Assert.Equal(1, Data.TotalDestroyedObjects);
        Assert.Equal(10, Find<GameManager>().MoneyBonus);
        PlayUntilOver();

        var score = int.Parse(Text("GameOverScoreText").Replace("ft", ""));
        // The expected payout is the score times 0.3 times a reward factor of 1, plus the bonus,
        // so a score of 1000 would pay 310. The same value is shown through MinifyNumber after
        // "+$".
        var money = Mathf.Abs(score * 0.3f * 1 + 10);
        Assert.Equal("+$" + EmptyGame.Misc.BigNumberFormatter.MinifyNumber(money), Text("GameOverMoneyText"));
        Assert.Equal(money, Upgrades.Instance.GetMoney(), 3);
        Assert.Equal(1, Data.GamesPlayed);
        Assert.Contains(LogLines("VoodooSauce: OnGameFinished"), l => l.Contains("score=" + score));

        // A restart returns the state to Inactive and keeps the money, and the games-played count
        // is not raised a second time.
        Click("RestartButton");
        Assert.Equal(GameManager.GameState.Inactive, Find<GameManager>().GetCurrentState());
        Assert.Equal(EmptyGame.Misc.BigNumberFormatter.MinifyNumber(money), Text("MoneyText"));
        Assert.Equal(1, Data.GamesPlayed);
    }

    [Fact]
    public void NewBestShowsOnceTheScorePassesTheKeptBestWhereItsMarkerStands()
    {
        // The kept best is set to 100 and saved, and the scene is reloaded so the game reads it at
        // start.
        Data.BestScore = 100;
        GameManager.Instance.SaveProgress();
        Load();
        Shoot(50);
        // On every frame of the flight, NewBestText must be active exactly when the shown score is
        // above 100. The loop stops at the first frame above 100.
        for (var score = 0; score <= 100;)
        {
            EngineLoop.Frame();
            score = int.Parse(Text("ScoreText").Replace("ft", ""));
            Assert.Equal(score > 100, Active("NewBestText"));
        }
        Assert.Equal(Find<PlanetManager>().transform.position.x, GameObject.Find("BestMarker(Clone)").transform.position.x, 1f);
    }

    [Fact]
    public void TheSpringThrowsTheBallUpAndTheWaterEndsTheGame()
    {
        // A drop at speed 10 onto Spring0 must leave the ball moving up faster than 5 and still
        // forward. A later drop at speed 5 onto Water0 makes the ball kinematic and ends the game
        // at once.
        Shoot(30);
        DropBallOn("Spring0", 10);
        Assert.True(Ball.velocity.y > 5 && Ball.velocity.x > 0, "spring " + Ball.velocity);

        DropBallOn("Water0", 5);
        Assert.Equal(1, Data.FallInWaterCount);
        Assert.True(Ball.isKinematic);
        Assert.Equal(GameManager.GameState.Finished, Find<GameManager>().GetCurrentState());
    }

    [Fact]
    public void EachRevolutionAroundThePlanetCountsAndRaisesTheRewardFactor()
    {
        var planet = Find<PlanetManager>();
        // The factor is expected to go 1, 4, 9 for 0, 1 and 2 revolutions, which fits (revolutions
        // + 1) squared.
        Assert.Equal(1, planet.GetRewardFactor());
        Shoot(30);
        var radius = planet.GetComponentInChildren<MapGenerator>().PlanetRadius;
        // One circumference (2πr) plus one unit puts the ball just past a full turn. The second
        // move needs no extra unit because it starts from that point.
        Ball.transform.position += new Vector3(2 * Mathf.PI * radius + 1, 0, 0);
        EngineLoop.Run(0.1f);
        Assert.Equal(1, Data.AroundTheWorldCount);
        Assert.Equal(4, planet.GetRewardFactor());
        Ball.transform.position += new Vector3(2 * Mathf.PI * radius, 0, 0);
        EngineLoop.Run(0.1f);
        Assert.Equal(2, Data.AroundTheWorldCount);
        Assert.Equal(9, planet.GetRewardFactor());
    }

    [Fact]
    public void TheNewWorldIsLockedUntilAScoreOf5000()
    {
        // Before any long flight the switch shows the locked message with its 5000 ft target.
        // While the message is open, a tap fires nothing.
        Click("SwitchWorldButton");
        Assert.Equal("REACH 5000ft TO UNLOCK", Text("NewWorldText"));
        Tap();
        Assert.Null(Find<PlayerManager>());
        Click("NewWorldOkButton");
        Assert.False(Active("NewWorldLockedMessage"));

        Shoot(30);
        // This jump of 1250 units is expected to carry the score past 5000 ft, which unlocks the
        // new world during the flight.
        Ball.transform.position += new Vector3(1250, 0, 0);
        EngineLoop.Run(1);
        Assert.True(Data.HasUnlockedNewWorld);
        PlayUntilOver();
        Click("RestartButton");
        // After the restart, the switch goes straight to world 1 with no message, showing Planet1
        // in place of Planet0.
        Click("SwitchWorldButton");
        Assert.Equal(1, Data.CurrentWorld);
        Assert.True(Active("Planet1"));
        Assert.False(Active("Planet0"));
        Assert.False(Active("NewWorldLockedMessage"));
    }

    [Fact]
    public void InTheMultipleShotsCohortATapInFlightReshoots()
    {
        // GetPlayerCohort reads PLAYER_COHORT on each call, so setting it here, after the scene
        // has loaded, is expected to act on this flight.
        System.Environment.SetEnvironmentVariable("PLAYER_COHORT", "Multiple shots");
        Shoot(43);
        // Up to 300 frames are stepped until the log shows the relauncher being displayed. A tap
        // then hides the reshoot wheel and logs exactly one angle line.
        for (var i = 0; i < 300 && LogLines("Displaying the relauncher").Length == 0; i++)
        {
            EngineLoop.Frame();
        }
        Assert.True(Active("ReshootWheel"));
        var before = Ball.velocity;
        Tap();
        Assert.False(Active("ReshootWheel"));
        Assert.Single(LogLines("Angle = "));
        // The reshooter's impulse is at least half the cannon's force, whatever its angle.
        Assert.True((Ball.velocity - before).magnitude > 12, before + " -> " + Ball.velocity);
    }
}

/*
 * Plays the game from the point where a level is finished or its time runs out, and checks stars,
 * pickups, the save file, the next level, the time-up choices, the menus, stage paging, the rate
 * prompt and the timer text. Every test begins with Play.Level or Play.Start, which points
 * persistentDataPath at a new temporary folder, so each begins without a save file; only the rate
 * test passes Play.Data back in, to restart on the same folder. State is read from named scene
 * objects: Animator flags on Canvas or a panel, Text values, and the Timer and AnimationEvents
 * components.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

/// <summary>After the roll: finishing, pickups, the countdown, the menus, stage paging and the rate prompt.</summary>
public class FlowTests
{
    /// <summary>
    /// Both are looked up again on every access, so they follow whichever scene Play last started.
    /// </summary>
    static Timer Timer => Play.Get<Timer>("GameManager");
    static AnimationEvents Events => Play.Get<AnimationEvents>("Canvas");

    [Fact]
    public void AllPickupsWithTimeLeftGiveThreeStarsAndAPickupLeftWithLittleTimeGivesOne()
    {
        Play.Level(1);
        Play.FollowPath(1);
        Assert.Equal(0, Play.Count("currency_cube (1)(Clone)"));
        Assert.Equal(2, Play.Save.cubeCurrency);
        Assert.Equal(3, Play.Get<Animator>("SceneCompletePanel").GetInteger("Stars"));
        Assert.True(Events.levelIsCompleted);
        Assert.Equal(3, Events.levelCompletedWithStars);
        Assert.Null(Play.Find("GamePanel"));

        // Retry must clear the completion flag on both the Canvas and the SceneCompletePanel
        // animators and keep level 1.
        Assert.True(Commands.Click("CompleteRetry"));
        Assert.False(Play.Flag("LevelCompleted") || Play.Flag("LevelCompleted", "SceneCompletePanel"));
        Assert.Equal(1, Play.Manager.currentLevel);
        // Cell maps (x, y) to (-x, 1, -y), so this puts an extra propScore on grid cell (9, 9),
        // which the test relies on level 1's path not reaching; with only 5 seconds left as well,
        // the rating must drop to one star.
        UnityEngine.Object.Instantiate(Play.Manager.propScore, new Vector3(-9, 1, -9), Quaternion.identity);
        Timer.timerValue = 5f;
        Play.FollowPath(1);
        Assert.Equal(1, Play.Get<Animator>("SceneCompletePanel").GetInteger("Stars"));
        Assert.Equal(1, Events.levelCompletedWithStars);
    }

    [Fact]
    public void ACompletionIsSavedInTheDataFolder()
    {
        Play.Level(1);
        Play.FollowPath(1);
        Commands.Wait(0);
        string json = File.ReadAllText(Path.Combine(Play.Data, "gameSave.dat"));
        // The keys are matched with no spaces, so these checks rely on the serializer's compact
        // output; the arrays are indexed from level 1, which reads completed with 3 stars while
        // level 2 reads false and 0.
        Assert.Contains("\"levelscompleted\":[true,false", json);
        Assert.Contains("\"levelstars\":[3,0", json);
        Assert.Contains("\"cubeCurrency\":2", json);
    }

    [Fact]
    public void NextLevelLoadsTheFollowingLevel()
    {
        Play.Level(1);
        Play.FollowPath(1);
        Assert.True(Commands.Click("NextLevel"));
        Assert.Equal(2, Play.Manager.currentLevel);
        // Level 2 starts from 100 seconds, where level 1 starts from 80 (01:20.00).
        Assert.Equal("01:40.00", Play.Text("Timer"));
        Assert.False(Play.Flag("LevelCompleted") || Play.Flag("LoadNextLevel"));
        Assert.NotNull(Play.Find("GamePanel"));
        Play.FollowPath(2);
        Assert.True(Play.Flag("LevelCompleted"));
    }

    [Fact]
    public void TimeUpThenAMinuteMoreOrARetry()
    {
        Play.Level(1);
        // Waiting 0.2 s takes the timer from 10.1 s to about 9.9 s, just under 10 s, before
        // NotMuchTimeLeft is checked; the next 10 s run it past zero.
        Timer.timerValue = 10.1f;
        Commands.Wait(0.2f);
        Assert.True(Play.Flag("NotMuchTimeLeft"));
        Commands.Wait(10);
        Assert.True(Play.Flag("TimeIsUp"));
        // The text must stop at zero rather than show a negative time.
        Assert.Equal("00:00.00", Play.Text("Timer"));
        Assert.NotNull(Play.Find("GameOverMenu"));

        // One second after the click the timer reads about 59 s, so the minute restarts the timer
        // from 60 s rather than adding to what was left.
        Assert.True(Commands.Click("GiveAMinute"));
        Assert.False(Play.Flag("TimeIsUp") || Play.Flag("GiveAMinute"));
        Commands.Wait(1);
        Assert.StartsWith("00:5", Play.Text("Timer"));
        Assert.InRange(Timer.timerValue, 58.9f, 59.1f);

        // Rolling one cell off the start first shows that TimeUpRetry puts the player back on (4,
        // 0) and the timer back at 80 s.
        Play.Roll("ArrowRight");
        Assert.True(Commands.Click("TimeUpRetry"));
        Assert.Equal("01:20.00", Play.Text("Timer"));
        Assert.True(Play.Cell((4, 0)) == Play.Player);
    }

    [Fact]
    public void MenusGoBackToTheMainMenu()
    {
        Play.Level(1);
        Assert.True(Commands.Click("LevelsBack"));
        Assert.NotNull(Play.Find("MainMenu"));
        Assert.False(Play.Flag("SelectToMain") || Play.Flag("ShowLevels"));
        Assert.True(Timer.timerIsStopped);

        Assert.True(Commands.Click("Store"));
        // A fresh save holds no currency and the magnet perk at level 1 of 5.
        Assert.Equal("0", Play.Text("cubeCurrencyStore"));
        Assert.Equal("Level: 1/5", Play.Text("MagnetUText"));
        Assert.True(Commands.Click("StoreBack"));
        Assert.False(Play.Flag("ShowStore"));

        Assert.True(Commands.Click("Play"));
        Assert.True(Commands.Click("Level1"));
        Play.FollowPath(1);
        Assert.True(Commands.Click("CompleteMenu"));
        Assert.NotNull(Play.Find("MainMenu"));
        Assert.False(Play.Flag("LevelCompleted") || Play.Flag("CompleteHitToMain"));

        Assert.True(Commands.Click("Level1"));
        // With 0.01 s left, a 0.1 s wait runs the time out, so the time-up menu is up for
        // TimeUpMenu.
        Timer.timerValue = 0.01f;
        Commands.Wait(0.1f);
        Assert.True(Commands.Click("TimeUpMenu"));
        Assert.False(Play.Flag("TimeIsUp") || Play.Flag("ShowMainMenu"));
    }

    [Fact]
    public void NextAndPrevPageThroughTheThreeStagesAndNoFurther()
    {
        Play.Start();
        Assert.True(Commands.Click("Next"));
        Assert.True(Commands.Click("Next"));
        // The stage index runs from 1 to 3: a third Next, and later a third Prev, must make
        // Commands.Click report false, and the final Next shows paging still works after reaching
        // the lower end.
        Assert.False(Commands.Click("Next"));
        Assert.Equal(3, Play.Get<Animator>("LevelSelection").GetInteger("stage"));
        Assert.True(Commands.Click("Prev"));
        Assert.True(Commands.Click("Prev"));
        Assert.False(Commands.Click("Prev"));
        Assert.Equal(1, Play.Get<Animator>("LevelSelection").GetInteger("stage"));
        Assert.True(Commands.Click("Next"));
    }

    [Fact]
    public void TheRatePromptAfterLevelFiveStaysAwayAfterNever()
    {
        Play.Level(5);
        Play.FollowPath(5);
        Assert.NotNull(Play.Find("RatePanel"));
        Assert.True(Commands.Click("Later"));
        Commands.Wait(0.1f);
        Assert.Null(Play.Find("RatePanel"));

        Assert.True(Commands.Click("CompleteRetry"));
        Play.FollowPath(5);
        // Application.OpenURL writes "open " and the address to Console.Out, so the output is
        // captured here and restored in finally even if the click's assertion throws.
        var printed = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(printed);
        try { Assert.True(Commands.Click("Rate")); }
        finally { Console.SetOut(stdout); }
        Assert.StartsWith("open http", printed.ToString());

        Assert.True(Commands.Click("CompleteRetry"));
        Play.FollowPath(5);
        Assert.True(Commands.Click("Never"));
        Assert.Null(Play.Find("RatePanel"));

        // Restarting on the same data folder, as a new process would, shows that the Never choice
        // was saved and the prompt stays away after completing level 5 again.
        Play.Start(Play.Data);
        Commands.Click("Play");
        Commands.Click("Level5");
        Play.FollowPath(5);
        Assert.Null(Play.Find("RatePanel"));
    }

    [Fact]
    public void TheTimerFloorsItsSeconds()
    {
        Play.Start();
        // 119.6f is stored as slightly less than 119.6, so flooring the hundredths gives .59;
        // 98.9998 floors to .99, where rounding would give 01:39.00.
        Timer.SetTimer(119.6f);
        Assert.Equal("01:59.59", Play.Text("Timer"));
        Timer.SetTimer(98.9998f);
        Assert.Equal("01:38.99", Play.Text("Timer"));
    }
}

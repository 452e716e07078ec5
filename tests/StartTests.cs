/*
 * Drives the game through the Play, Commands and Scenes helpers and checks the results. One test
 * starts at the main menu and clicks Play. The other loads the sandbox scene and rolls the cube
 * with key presses.
 */
using Example;
using UnityEngine;
using Xunit;

/// <summary>The main menu and the sandbox scene, through the start.</summary>
public class StartTests
{
    [Fact]
    public void PlayHidesTheMainMenuAndShowsTheLevels()
    {
        Play.Start();
        Assert.NotNull(Play.Find("MainMenu"));
        Assert.True(Commands.Click("Play"));
        Assert.Null(Play.Find("MainMenu"));
        Assert.True(Play.Flag("ShowLevels"));
        Assert.Contains("flags: ShowLevels", Commands.Show());
    }

    [Fact]
    public void SandboxLaysTheFloorAndRollsTheCube()
    {
        Scenes.Sandbox();
        Commands.Wait(0);
        // The floor is expected as a 100 by 100 grid of clones, 10000 in all.
        Assert.Equal(100 * 100, Play.Count("floor(Clone)"));
        Commands.Key(KeyCode.RightArrow);
        // Each wait gives the roll time to finish before the next key press.
        Commands.Wait(0.5f);
        Commands.Key(KeyCode.DownArrow);
        Commands.Wait(1.5f);
        // After a right press and a down press, the cube is expected at (1, 1, 0).
        Assert.True(new Vector3(1, 1, 0) == Play.Find("Cube").transform.position);

        Commands.Key(KeyCode.E);
        // After E, a right press is expected to move the cube one unit along negative z.
        Commands.Key(KeyCode.RightArrow);
        Commands.Wait(1.5f);
        Assert.True(new Vector3(1, 1, -1) == Play.Find("Cube").transform.position);
    }
}

/*
 * Plays the numbered levels and checks the board each one builds, the timer, the rule for rolling
 * onto tiles, the camera turn, a moving platform and a run through all 45 levels. Tiles counts the
 * cells of a level's grid in GameLevels that are not '.', and Blocks counts active scene objects
 * whose names end in "Block(Clone)", so equal counts mean one block was built per tile. Grid cells
 * become world positions through Play.Cell, (x, y) to (-x, 1, -y), and the player's place is
 * checked with Vector3 ==, which allows for float error.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Starting the numbered levels, and rolling on them by the colour rule.</summary>
public class LevelTests
{
    static int Tiles(int level)
    {
        int count = 0;
        foreach (char c in Play.Grids(level).tiles) if (c != '.') count++;
        return count;
    }

    /// <summary>
    /// Only objects active in the hierarchy are counted, as FindObjectsOfType returns no others.
    /// </summary>
    static int Blocks() => System.Array.FindAll(Object.FindObjectsOfType<GameObject>(), o => o.name.EndsWith("Block(Clone)")).Length;

    [Fact]
    public void LevelOneLoadsItsBoardAndStartsTheTimer()
    {
        Play.Level(1);
        var (tiles, props) = Play.Grids(1);
        Assert.Equal(Tiles(1), Blocks());
        // The 'S' prop marks the start cell, where the player must be standing when the level
        // loads.
        Assert.True(Play.Cell(Play.FindProp(props, 'S')) == Play.Player);
        Assert.Equal(1, Play.Count("aura(Clone)"));
        Assert.Equal("01:20.00", Play.Text("Timer"));
        Commands.Wait(1);
        Assert.InRange(Play.Get<Timer>("GameManager").timerValue, 78.9f, 79.1f);
        Assert.StartsWith("01:1", Play.Text("Timer"));
        Assert.True(Play.Find("GamePanel").activeSelf);
    }

    [Fact]
    public void InvisibleLevelHidesItsTilesAndAnotherLevelClearsTheBoard()
    {
        Play.Level(1);
        // Level16 is chosen while level 1 is still running; block counts equal to level 16's tiles
        // show that level 1's blocks are gone.
        Assert.True(Commands.Click("Level16"));
        Commands.Wait(0.1f);
        Assert.Equal(16, Play.Manager.currentLevel);
        // Level 16 starts from 60 seconds, so after 0.1 s the text reads 00:59. and some
        // hundredths.
        Assert.StartsWith("00:59.", Play.Text("Timer"));
        Assert.Equal(1, Play.Count("aura(Clone)"));
        Assert.Equal(Tiles(16), Blocks());
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
            if (go.name.EndsWith("Block(Clone)")) Assert.False(go.GetComponent<Renderer>().enabled);
        string board = Commands.Show();
        Assert.Contains("?", board);
        Assert.DoesNotContain("r", board.Substring(board.IndexOf("time scale")));
    }

    [Fact]
    public void RollOntoAMatchingTileButNotOntoAnotherColourNorIntoAGap()
    {
        Play.Level(1);
        // Level 1 starts at (4, 0); (3, 0) is the tile that the left face lands on, (4, -1) is a gap,
        // and (4, 1) gets a blue tile where the green face would land.
        UnityEngine.Object.Instantiate(Play.Manager.blueBlock, new Vector3(-4, 0, -1), Quaternion.identity);
        // By Play.Arrow, ArrowUp aims at grid y - 1, the gap (4, -1), and ArrowDown at y + 1, the
        // blue tile (4, 1); neither roll may happen, so the player stays on (4, 0).
        Play.Roll("ArrowUp");
        Play.Roll("ArrowDown");
        Assert.True(Play.Cell((4, 0)) == Play.Player);
        Play.Roll("ArrowRight");
        Assert.True(Play.Cell((3, 0)) == Play.Player);
        // Three rolls were tried and one landed, so the two refused rolls must add nothing to the
        // dust and sound counts.
        Assert.Equal(20, Play.Get<ParticleSystem>("DustParticle").emitted);
        Assert.Equal(1, Play.Get<AudioSource>("GameManager").playCount);
        // (2, 0) is empty.
        Play.Roll("ArrowRight");
        Assert.True(Play.Cell((3, 0)) == Play.Player);
    }

    [Fact]
    public void TurningTheViewTurnsTheCameraAndTheArrows()
    {
        Play.Level(1);
        Commands.Wait(0.1f);
        // The camera's offset from the player, flattened to the x-z plane so that height does not
        // count.
        Vector3 camera = Vector3.Scale(Play.Find("Camera").transform.position - Play.Player, new Vector3(1, 0, 1));
        Assert.True(Commands.Click("TurnRight"));
        Commands.Wait(0.1f);
        // The turn button stays disabled while the turn runs and is enabled again after a second.
        Assert.False(Play.Get<Button>("TurnRight").interactable);
        Assert.Equal(2, Play.Get<Move_mobile>("Player").direction);
        Commands.Wait(1);
        Assert.True(Play.Get<Button>("TurnRight").interactable);
        Vector3 turned = Vector3.Scale(Play.Find("Camera").transform.position - Play.Player, new Vector3(1, 0, 1));
        // A dot product of the flattened directions within ±0.05 means they are between about 87
        // and 93 degrees apart, that is, a quarter turn.
        Assert.InRange(Vector3.Dot(camera.normalized, turned.normalized), -0.05f, 0.05f);
        // In direction 2, ArrowDown rolls toward world +x (grid x-1), as ArrowRight did before.
        Play.Roll("ArrowDown");
        Assert.True(Play.Cell((3, 0)) == Play.Player);
        Assert.True(Play.Find("cameraTarget").transform.position == Play.Player);
        // The E key must step the view direction from 2 to 3.
        Commands.Key(KeyCode.E);
        Assert.Equal(3, Play.Get<Move_mobile>("Player").direction);
    }

    [Fact]
    public void ArrowKeysRollInDirectionOne()
    {
        Play.Level(1);
        // In direction 1 the RightArrow key moves the same way as the on-screen ArrowRight, toward
        // grid x - 1, so the player ends on (3, 0).
        Commands.Key(KeyCode.RightArrow);
        Commands.Wait(0.3f);
        Assert.True(Play.Cell((3, 0)) == Play.Player);
    }

    [Fact]
    public void APlatformCarriesThePlayerToItsOtherWaypoint()
    {
        // Level 41's path goes over a platform, so FollowPath has to wait for it to arrive and
        // ride it to the other waypoint.
        Play.Level(41);
        Play.FollowPath(41);
        Assert.True(Play.Flag("LevelCompleted"));
    }

    [Fact]
    public void EveryLevelCanBeFinishedAlongItsPath()
    {
        Play.Level(1);
        // One run goes through all 45 levels by NextLevel; checking currentLevel on each pass
        // makes a skipped or repeated level fail on the next pass.
        for (int n = 1; n <= 45; n++)
        {
            Assert.Equal(n, Play.Manager.currentLevel);
            Play.FollowPath(n);
            // The second argument names the level in the failure message.
            Assert.True(Play.Flag("LevelCompleted", "SceneCompletePanel"), "level " + n);
            Assert.InRange(Play.Get<Animator>("SceneCompletePanel").GetInteger("Stars"), 1, 3);
            Commands.Click("NextLevel");
        }
    }
}

/*
 * Tests the store, the boosts in a level, saving and free mode. StartWithCurrency writes a save
 * file into a fresh folder and starts the game from it, so store tests begin from known amounts.
 * The other tests use Play.Start or Play.Level, then click, press keys and wait. They check
 * Play.Save, UI texts and the scene.
 */
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The store, the boosts in a level, saved progress and the free mode.</summary>
public class StoreTests
{
    /// <summary>
    /// Gives three of each boost at level 1. Only the magnet level can be changed.
    /// </summary>
    static void StartWithCurrency(int currency, int magnetLevel = 1)
    {
        // A new temp folder on each call keeps one test's save out of another.
        string data = Directory.CreateTempSubdirectory("cube").FullName;
        File.WriteAllText(Path.Combine(data, "gameSave.dat"), "{\"cubeCurrency\":" + currency
            + ",\"SlowMoAm\":3,\"LightsAm\":3,\"MagnetAm\":3,\"SlowMoLevel\":1,\"LightsLevel\":1,\"MagnetLevel\":" + magnetLevel + ",\"canAskForRate\":true}");
        Play.Start(data);
    }

    [Fact]
    public void BuyingSpendsThePriceAndIsRefusedWithTooLittle()
    {
        StartWithCurrency(60);
        Assert.True(Commands.Click("Store"));
        Assert.Equal("60", Play.Text("cubeCurrencyStore"));
        Assert.True(Commands.Click("BuySlowMo"));
        // 60 minus 10 left shows that slow motion costs 50.
        Assert.Equal(10, Play.Save.cubeCurrency);
        Assert.Equal(4, Play.Save.SlowMoAm);
        Assert.Equal("4", Play.Text("SlowMoAText"));
        Assert.True(Commands.Click("BuyMagnet"));
        // With 10 left, the magnet buy changes neither the currency nor the count.
        Assert.Equal(10, Play.Save.cubeCurrency);
        Assert.Equal(3, Play.Save.MagnetAm);
        // The purchase is also written to the save file.
        Assert.Contains("\"SlowMoAm\":4", File.ReadAllText(Path.Combine(Play.Data, "gameSave.dat")));
    }

    [Fact]
    public void UpgradesSpendTwoHundredUpToMax()
    {
        StartWithCurrency(1000);
        Commands.Click("Store");
        // Four upgrades take level 1 to 5 and spend 800 of the 1000, leaving 200. The fifth click,
        // at max, spends nothing.
        for (int i = 0; i < 5; i++) Commands.Click("UpgradeLights");
        Assert.Equal("Level: MAX", Play.Text("LightsUText"));
        Assert.Equal("45s", Play.Text("LightsDuration"));
        Assert.Equal(5, Play.Save.LightsLevel);
        Assert.Equal(200, Play.Save.cubeCurrency);
        // The remaining 200 buys one magnet upgrade, which shows 15 seconds over 2 units.
        Commands.Click("UpgradeMagnet");
        Assert.Equal("15s/2units", Play.Text("MagnetDurationNUnits"));
        Assert.Equal(0, Play.Save.cubeCurrency);
    }

    [Fact]
    public void SlowMotionHalvesTheSpeedForItsDuration()
    {
        Play.Level(1);
        Assert.True(Commands.Click("SlowMo"));
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(2, Play.Save.SlowMoAm);
        Assert.False(Play.Get<Button>("SlowMo").interactable);
        // The timer is expected near 75 after a 10 second wait.
        Commands.Wait(10);
        Assert.InRange(Play.Get<Timer>("GameManager").timerValue, 74.9f, 75.1f);
        // At 15.5 seconds total, slow motion must have ended and the button must work again.
        Commands.Wait(5.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Get<Button>("SlowMo").interactable);
    }

    [Fact]
    public void LightsShowTheTilesOfAnInvisibleLevel()
    {
        Play.Level(16);
        Commands.Wait(0.1f);
        // Checks only the text after "scale" in the Show output.
        Assert.DoesNotContain('r', Commands.Show().Substring(Commands.Show().IndexOf("scale")));
        Assert.True(Commands.Click("Lights"));
        Commands.Wait(0.1f);
        Assert.DoesNotContain('?', Commands.Show());
        // After 25 seconds the '?' tiles are back, so the light has ended.
        Commands.Wait(25);
        Assert.Contains('?', Commands.Show());
    }

    [Fact]
    public void TheMagnetPullsANearbyPickupIn()
    {
        Play.Level(1);
        Assert.Equal(2, Play.Count("currency_cube (1)(Clone)"));
        Assert.True(Commands.Click("Magnet"));
        Commands.Wait(0.2f);
        // One of the two pickups is pulled in and collected, which gives one unit of currency.
        Assert.Equal(1, Play.Count("currency_cube (1)(Clone)"));
        Assert.Equal(1, Play.Save.cubeCurrency);
    }

    [Fact]
    public void ASavedMagnetLevelAppliesFromTheFirstUse()
    {
        StartWithCurrency(0, 3);
        Commands.Click("Play");
        Commands.Click("Level1");
        // Places a score pickup 3 units along x from the player.
        var far = Object.Instantiate(Play.Manager.propScore, Play.Player + new Vector3(3, 0, 0), Quaternion.identity);
        Assert.True(Commands.Click("Magnet"));
        Commands.Wait(0.5f);
        Assert.InRange(Perks.Magnet.duration, 19f, 19.6f);
        // Unity's == on a destroyed object gives true, so the far pickup was collected.
        Assert.True(far == null);
    }

    [Fact]
    public void ProgressIsSavedAndReadBackAtTheNextStart()
    {
        Play.Start();
        Play.Save.cubeCurrency = 7;
        Play.Save.levelstars[3] = 2;
        // F is expected to write the save. The restart on the same folder reads it back.
        Commands.Key(KeyCode.F);
        Play.Start(Play.Data);
        Assert.Equal(7, Play.Save.cubeCurrency);
        Assert.Equal(2, Play.Save.levelstars[3]);
    }

    [Fact]
    public void ARandomFieldCanBePlayedAlongItsPath()
    {
        Play.Start();
        // A fixed seed makes the random field the same on every run.
        Random.InitState(7);
        Assert.True(Commands.Click("Freemode"));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GameObject>(), o => o.name.EndsWith("Block(Clone)") && o.transform.position == Vector3.zero);
        var field = Play.Get<RandomFieldGenerator>("GameManager");
        // The timer is 3 seconds for each path tile, within 0.1.
        Assert.Equal(3f * field.fullPath.Count, Play.Get<Timer>("GameManager").timerValue, 0.1f);
        Vector3 finish = Play.Find("aura(Clone)").transform.position;
        // Rolls from each tile to the next, stopping before the last entry. The x direction is
        // checked before z.
        for (int i = 1; i < field.fullPath.Count - 1; i++)
        {
            Vector3 d = field.fullPath[i] - field.fullPath[i - 1];
            Play.Roll(d.x < 0 ? "ArrowLeft" : d.x > 0 ? "ArrowRight" : d.z < 0 ? "ArrowDown" : "ArrowUp");
            Assert.True(field.fullPath[i] + Vector3.up == Play.Player, "step " + i);
        }
        // The finish sits half a unit above the second to last tile.
        Assert.True(finish == field.fullPath[field.fullPath.Count - 2] + new Vector3(0, 0.5f, 0));
        Assert.True(Play.Flag("LevelCompleted"));
        Assert.Equal(0, Play.Manager.currentLevel);
    }
}

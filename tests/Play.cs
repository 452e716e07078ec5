using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene in a fresh data folder and plays it as a player would.</summary>
static class Play
{
    public static string Data;

    /// <summary>A fresh start of the game, as a new process would be, on the given data folder.</summary>
    public static void Start(string data = null)
    {
        Data = data ?? Directory.CreateTempSubdirectory("cube").FullName;
        Application.persistentDataPath = Data;
        Perks.SlowMotion.active = Perks.Lights.active = Perks.Magnet.active = false;
        Perks.SlowMotion.duration = Perks.SlowMotion.duration1;
        Perks.Lights.duration = Perks.Lights.duration1;
        Perks.Magnet.duration = Perks.Magnet.duration1;
        Scenes.Game();
        Commands.Wait(0);
    }

    public static void Level(int n)
    {
        Start();
        Assert.True(Commands.Click("Play"));
        Assert.True(Commands.Click("Level" + n));
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static GameManager Manager => Get<GameManager>("GameManager");
    public static Persistence Save => Get<Persistence>("Persistence");
    public static Vector3 Player => Find("Player").transform.position;
    public static bool Flag(string name, string on = "Canvas") => Get<Animator>(on).GetBool(name);
    public static string Text(string name) => Get<Text>(name).text;
    public static int Count(string name) => Array.FindAll(UnityEngine.Object.FindObjectsOfType<GameObject>(), o => o.name == name).Length;

    /// <summary>World position of a grid cell of the level, at the player's height.</summary>
    public static Vector3 Cell((int x, int y) c) => new Vector3(-c.x, 1, -c.y);

    /// <summary>The arrow that rolls toward a neighbouring cell in direction 1.</summary>
    public static string Arrow((int x, int y) from, (int x, int y) to) =>
        to.x > from.x ? "ArrowLeft" : to.x < from.x ? "ArrowRight" : to.y > from.y ? "ArrowDown" : "ArrowUp";

    /// <summary>Taps an arrow and waits for the roll to land.</summary>
    public static void Roll(string arrow)
    {
        Commands.Click(arrow);
        Commands.Wait(0.3f);
    }

    public static (char[,] tiles, char[,] props) Grids(int n)
    {
        var levels = new GameLevels();
        var t = typeof(GameLevels);
        return ((char[,])t.GetField("level" + n).GetValue(levels), (char[,])t.GetField("level" + n + "_props").GetValue(levels));
    }

    public static (int, int) FindProp(char[,] props, char c)
    {
        for (int x = 0; x < props.GetLength(0); x++)
            for (int y = 0; y < props.GetLength(1); y++)
                if (props[x, y] == c) return (x, y);
        return (-1, -1);
    }

    /// <summary>
    /// Follows the level's path from S: each step rolls to the one unvisited neighbour that holds a
    /// tile, the finish or a platform's first waypoint; a platform is boarded as it arrives and
    /// ridden to its other waypoint.
    /// </summary>
    public static void FollowPath(int n)
    {
        var (tiles, props) = Grids(n);
        var cur = FindProp(props, 'S');
        var seen = new HashSet<(int, int)> { cur };
        bool In((int x, int y) c) => c.x >= 0 && c.y >= 0 && c.x < tiles.GetLength(0) && c.y < tiles.GetLength(1);
        while (props[cur.Item1, cur.Item2] != 'F')
        {
            (int, int) next = (-1, -1);
            foreach (var (dx, dy) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
            {
                var c = (cur.Item1 + dx, cur.Item2 + dy);
                if (In(c) && !seen.Contains(c) && (tiles[c.Item1, c.Item2] != '.' || "Fad".Contains(props[c.Item1, c.Item2]))) next = c;
            }
            Assert.NotEqual((-1, -1), next);
            char prop = props[next.Item1, next.Item2];
            if (prop == 'a' || prop == 'd')
            {
                string platform = prop == 'a' ? "Platform1" : "Platform2";
                var end = FindProp(props, prop == 'a' ? 'b' : 'f');
                WaitUntil(() => Find(platform).transform.position != Cell(next) - Vector3.up);
                WaitUntil(() => Find(platform).transform.position == Cell(next) - Vector3.up);
                Roll(Arrow(cur, next));
                WaitUntil(() => Player == Cell(end));
                seen.Add(next);
                next = end;
            }
            else
            {
                Roll(Arrow(cur, next));
            }
            Assert.True(Cell(next) == Player, $"level {n}: at {Player}, expected {Cell(next)}");
            seen.Add(next);
            cur = next;
        }
    }

    public static void WaitUntil(Func<bool> done, float seconds = 10f)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Commands.Wait(0);
        Assert.True(done());
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one process-wide scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the player as a user would and keeps what it prints.
/// </summary>
public class Session
{
    readonly StringBuilder log = new StringBuilder();
    readonly Player player;

    public Session(int seed = 1)
    {
        Engine.Output = line => log.AppendLine(line);
        // Statics outlive a scene, as in one run of the game; each test starts as a fresh run.
        GameEngine.findWhat = new int[,] { { -1, -1 }, { -1, -1 }, { -1, -1 } };
        GameEngine.scrollMove = false;
        player = new Player();
        Run("seed " + seed);
    }

    public string Log => log.ToString();

    // Runs the commands and returns what they printed.
    public string Run(params string[] commands)
    {
        int from = log.Length;
        foreach (string c in commands) player.Run(c);
        return log.ToString(from, log.Length - from);
    }

    public static GameObject Obj(string name) => GameObject.Find(name);
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string TextOf(string name) => Obj(name).GetComponent<Text>().text;
    public static float Clock => float.Parse(TextOf("TimeText"), System.Globalization.CultureInfo.InvariantCulture);
    public static GameEngine Game => Obj("GameEngine").GetComponent<GameEngine>();
    // Numbered as the player numbers #N.
    public static List<GameObject> Board => Player.Board();
    public static int[] Rows => Enumerable.Range(0, 3).Where(i => GameEngine.findWhat[i, 1] > 0).Select(i => GameEngine.findWhat[i, 0]).ToArray();

    // The board number of an object that carries a requested category, or of one that carries none.
    public static int Pick(bool requested) => Board.FindIndex(g => g.GetComponent<ObjectHide>().idFind.Any(Rows.Contains) == requested) + 1;

    // From a mode's or level's start: the board settles, the instructions' button ends its clip and is clicked.
    public void Play() => Run("wait 3", "anim NextButton Base Layer.Stop", "click NextButton");

    public void Find(int times)
    {
        for (int i = 0; i < times; i++) Run("tap #" + Pick(true), "wait 0.6");
    }

    public void PlayToWin()
    {
        for (int i = 0; i < 30 && Game.state == GameEngine.GameState.Playing; i++) Find(1);
        Run("wait 1");
    }
}

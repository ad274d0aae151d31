/*
 * Runs Free mode through Session commands and checks its rules. These cover a board of 200 objects
 * with three requested rows, finds that add time and update or replace a row, and wrong taps that
 * cost five seconds. They also cover the end of the clock with score and saved high score, pausing
 * and sound toggles, scrolling, replay and menu, and pieces removed at the board edge. Every test
 * builds a fresh Session, and Left and findWhat track how many of each requested id are still
 * wanted.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class FreeModeTests
{
    /// <summary>
    /// Enters Free mode from the main menu with a seeded Session. It then either calls Play or only
    /// waits two seconds, which suits tests that inspect the board before play.
    /// </summary>
    static Session Free(bool play = true, int seed = 1)
    {
        Session s = new Session(seed);
        s.Run("click PlayButton", "click FreeButton");
        if (play) s.Play();
        else s.Run("wait 2");
        return s;
    }

    /// <summary>
    /// Scans the three rows of findWhat for the one whose column 0 is id and returns its column 1,
    /// the count still wanted. Single throws if id heads no row or more than one.
    /// </summary>
    static int Left(int id) => Enumerable.Range(0, 3).Where(i => GameEngine.findWhat[i, 0] == id).Select(i => GameEngine.findWhat[i, 1]).Single();

    [Fact]
    public void TheBoardHoldsTwoHundredCountedObjectsAndThreeRequestedRows()
    {
        Free(play: false);
        Assert.Equal(200, Board.Count);
        Assert.Equal(3, Rows.Length);
        for (int i = 0; i < 3; i++)
        {
            int id = GameEngine.findWhat[i, 0], left = GameEngine.findWhat[i, 1];
            Assert.InRange(left, 1, 2);
            Assert.True(Game.TotalObjectToFind[id] >= left);
            Assert.Equal(Board.Count(g => g.GetComponent<ObjectHide>().idFind.Contains(id)), Game.TotalObjectToFind[id]);
            GameObject bar = Obj("SearchBar" + (i + 1));
            // The bar text takes column 1 of ObjectToFind when more than one is wanted and column
            // 0 otherwise. For example, left 2 picks ObjectToFind[id, 1].
            Assert.Equal(Game.ObjectToFind[id, left > 1 ? 1 : 0], bar.transform.FindChild("Text").GetComponent<Text>().text);
            Assert.Equal(left.ToString(), bar.transform.FindChild("NumberText").GetComponent<Text>().text);
        }
        Assert.StartsWith("Find as many objects as posible within 120 Seconds", TextOf("FindInstructions"));
    }

    [Fact]
    public void ARightTapIsCountedWithTheBonusAndAWrongOneCostsFiveSeconds()
    {
        Session s = Free();
        s.Run("wait 20");
        float before = Clock;
        // Pick gives a one-based board number, as the tap #n commands use, so one is taken off to
        // index Board.
        GameObject found = Board[Pick(true) - 1];
        int id = found.GetComponent<ObjectHide>().idFind.First(Rows.Contains);
        int left = Left(id);
        Vector3 place = found.transform.localPosition;
        s.Run("tap #" + Pick(true));
        Assert.True(Shown("ItemFounded"));
        s.Run("wait 0.6");
        Assert.False(found);
        // Although 0.6 seconds of play pass after the tap, the clock ends 14 to 15 seconds above
        // where it stood, which the find's bonus has to cover.
        Assert.InRange(Clock, before + 14, before + 15);
        // With two wanted, the count drops to one. With one wanted, the id leaves the rows while
        // three rows remain, so a new id took its place.
        Assert.True(left > 1 ? Left(id) == left - 1 : Rows.Length == 3 && !Rows.Contains(id));
        GameObject replacement = Board.Single(g => g.GetComponent<ObjectHide>().firstCollide);
        Assert.Equal(place, replacement.transform.localPosition);

        before = Clock;
        s.Run("tap #" + Pick(false));
        Assert.Equal("-5", TextOf("MinusTime"));
        // A wrong tap shows -5 and takes five seconds off, with a tenth of a second allowed for
        // time passing during the run.
        Assert.InRange(before - Clock, 5f, 5.1f);
    }

    [Fact]
    public void FindsWithinHalfASecondAreEachReplacedOnceAndAFoundObjectTappedAgainIsNoFind()
    {
        Session s = Free();
        GameObject first = Board.First(g => g.GetComponent<ObjectHide>().idFind.Any(id => Rows.Contains(id) && Left(id) > 1));
        // Both taps on the first object and the tap on the second come before any wait. After 0.6
        // seconds both are gone, yet the board is back at 200 and every id count from 1 to 69
        // still matches, so each find was replaced once.
        s.Run("tap #" + (Board.IndexOf(first) + 1), "tap #" + (Board.IndexOf(first) + 1));
        GameObject second = Board.First(g => g != first && g.GetComponent<ObjectHide>().idFind.Any(Rows.Contains));
        s.Run("tap #" + (Board.IndexOf(second) + 1), "wait 0.6");
        Assert.False(first || second);
        Assert.Equal(200, Board.Count);
        Assert.All(Enumerable.Range(1, 69), id => Assert.Equal(Board.Count(g => g.GetComponent<ObjectHide>().idFind.Contains(id)), Game.TotalObjectToFind[id]));
    }

    [Fact]
    public void TheReleaseThatEndsADragIsNoFind()
    {
        Session s = Free();
        int[] rows = Rows;
        int[] left = rows.Select(Left).ToArray();
        // The tap comes right after a drag, so its release ends the drag. It must change no row
        // and show neither the find nor the penalty text, while a later plain tap does count.
        s.Run("drag scrollView", "tap #" + Pick(true), "wait 0.6");
        Assert.Equal(left, rows.Select(Left));
        Assert.False(Shown("ItemFounded") || Shown("MinusTime"));
        s.Run("tap #" + Pick(true));
        Assert.True(Shown("ItemFounded"));
    }

    [Fact]
    public void WhenTheClockRunsOutTheScoreScreenShowsAndANewHighScoreIsSaved()
    {
        Session s = Free();
        s.Find(2);
        // Waiting 125 seconds outlasts the 120-second round, so the game reaches Lose with the two
        // finds as its score.
        s.Run("wait 125");
        Assert.Equal(GameEngine.GameState.Lose, Game.state);
        Assert.True(Shown("WinScreen") && Shown("newHiscore"));
        Assert.Equal("2", TextOf("Score"));
        Assert.Equal("2", TextOf("HiScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("HiScore"));
        // Reaching the stop state of the win screen's animation places star particles as the first
        // child of ImageWin.
        s.Run("anim WinScreen Base Layer.stop", "wait 0.1");
        Assert.Equal("StarsParticles(Clone)", Obj("ImageWin").transform.GetChild(0).name);
    }

    [Fact]
    public void AHighScoreThatIsNotBeatenStays()
    {
        Session s = new Session();
        PlayerPrefs.SetInt("HiScore", 5);
        s.Run("click PlayButton", "click FreeButton");
        s.Play();
        s.Find(1);
        s.Run("wait 125");
        Assert.Equal("1", TextOf("Score"));
        Assert.Equal("5", TextOf("HiScore"));
        Assert.False(Shown("newHiscore"));
        Assert.Equal(5, PlayerPrefs.GetInt("HiScore"));
    }

    [Fact]
    public void PauseStopsTheClockAndTheTogglesSwitchAndSaveTheSound()
    {
        Session s = Free();
        foreach (string pause in new[] { "key P", "key Escape", "click PauseButton" })
        {
            s.Run(pause);
            float frozen = Clock;
            s.Run("wait 1");
            Assert.Equal(GameEngine.GameState.Paused, Game.state);
            Assert.Equal(frozen, Clock);
            // Resuming takes effect between 0.4 and 0.6 seconds after the click, and the clock
            // then sits below its frozen value.
            s.Run("click ResumeButton", "wait 0.4");
            Assert.Equal(GameEngine.GameState.Paused, Game.state);
            s.Run("wait 0.2");
            Assert.Equal(GameEngine.GameState.Playing, Game.state);
            Assert.True(Clock < frozen);
        }
        s.Run("key P", "click Music", "click Effects");
        Assert.False(Obj("GameMusic").GetComponent<AudioSource>().isPlaying);
        Assert.True(Obj("EffectPlayer").GetComponent<AudioSource>().mute && Obj("countDownAudio").GetComponent<AudioSource>().mute);
        // Both prefs are read with a default of 1, so a sum of 0 shows both were saved as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("music", 1) + PlayerPrefs.GetInt("effect", 1));
        s.Run("click MenuButton", "click PlayButton", "click FreeButton", "wait 0.1");
        Assert.False(Obj("GameMusic").GetComponent<AudioSource>().isPlaying);
        s.Play();
        s.Run("key P", "click Music");
        Assert.True(Obj("GameMusic").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
    }

    [Fact]
    public void TheBoardScrollsByAxisDragAndWheel()
    {
        Session s = Free();
        UnityEngine.UI.ScrollRect board = Obj("scrollView").GetComponent<UnityEngine.UI.ScrollRect>();
        // Holding the axis at -1 for a tenth of a second raises horizontalNormalizedPosition, and
        // +1 lowers it again.
        s.Run("axis Horizontal -1", "wait 0.1", "axis Horizontal 0");
        float moved = board.horizontalNormalizedPosition;
        Assert.True(moved > 0);
        s.Run("axis Horizontal 1", "wait 0.02", "axis Horizontal 0");
        Assert.True(board.horizontalNormalizedPosition < moved);
        moved = board.horizontalNormalizedPosition;
        s.Run("drag scrollView");
        Assert.True(GameEngine.scrollMove && board.horizontalNormalizedPosition > moved);
        moved = board.horizontalNormalizedPosition;
        s.Run("scroll scrollView");
        Assert.True(board.horizontalNormalizedPosition > moved);
        Assert.Contains(board.horizontalNormalizedPosition.ToString(), s.Run("click TestButton"));
    }

    [Fact]
    public void ReplayStartsTheModeFreshAndMenuGoesBack()
    {
        // With this seed the boards drawn after leaving lack some of the rows requested before.
        Session s = Free(seed: 25);
        s.Run("key P", "click ReplayButton");
        Assert.Empty(Rows);
        Assert.Equal(GameEngine.GameState.Begin, Game.state);
        s.Run("wait 2");
        Assert.Equal(3, Rows.Length);
        s.Play();
        s.Run("key P", "click MenuButton");
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // The mode is left in two ways, by waiting zero seconds or by pressing Escape, before Free
        // starts again. Each new board must then hold at least as many of every requested id as
        // its row asks for.
        foreach (string leave in new[] { "wait 0", "key Escape" })
        {
            s.Run(leave, "click PlayButton", "click FreeButton", "wait 2");
            Assert.All(Enumerable.Range(0, 3), i => Assert.True(Game.TotalObjectToFind[GameEngine.findWhat[i, 0]] >= GameEngine.findWhat[i, 1]));
        }
    }

    [Fact]
    public void AnEdgeRemovesAPieceAndAReplacementGrowsUntilItsFirstCollision()
    {
        Session s = Free();
        GameObject piece = Board[0];
        int id = piece.GetComponent<ObjectHide>().idFind[0], count = Game.TotalObjectToFind[id];
        s.Run("collide #1 CloseBoard");
        Assert.False(piece);
        Assert.Equal(count - 1, Game.TotalObjectToFind[id]);

        s.Find(1);
        GameObject replacement = Board.Single(g => g.GetComponent<ObjectHide>().firstCollide);
        float scale = replacement.transform.localScale.x;
        s.Run("wait 0.1");
        // The replacement's scale grows by 50 within a tenth of a second. It stays there after
        // colliding with the first piece, so the growth stops at its first collision.
        Assert.Equal(scale + 50, replacement.transform.localScale.x);
        s.Run("collide #" + (Board.IndexOf(replacement) + 1) + " #1", "wait 0.1");
        Assert.Equal(scale + 50, replacement.transform.localScale.x);
    }
}

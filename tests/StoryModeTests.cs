/*
 * Tests the story mode's level map and level play. The progress is saved as a string pref that
 * holds the highest unlocked level. Story seeds Levels_Info and levelStart and then opens the
 * mode. The tests click level buttons, leave the instructions with Session.Play, and use PlayToWin
 * to tap requested items until the game leaves Playing. Asserts read the instruction text, the
 * clock, the requested rows in GameEngine.findWhat and the saved progress.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class StoryModeTests
{
    // Opens the story mode with the saved progress and, when levelStart is set, a level to start directly.
    static Session Story(string saved = null, int levelStart = 0, int seed = 1)
    {
        // The prefs are set after the Session is built and before the mode opens, so opening the
        // mode sees them.
        Session s = new Session(seed);
        if (saved != null) PlayerPrefs.SetString("Levels_Info", saved);
        if (levelStart > 0) PlayerPrefs.SetInt("levelStart", levelStart);
        s.Run("click PlayButton", "click HistoryButton", "wait 0.1");
        return s;
    }

    static bool Enabled(string button) => Obj(button).GetComponent<Button>().interactable;
    static string Progress => PlayerPrefs.GetString("Levels_Info");

    /// <summary>
    /// Each row gives the saved progress, how many of the 100 level buttons it unlocks, and how
    /// many of the four world links it opens. That count is (levels − 1) / 20: no save gives 0, 25
    /// gives 24 / 20 = 1, and 85 gives 84 / 20 = 4.
    /// </summary>
    [Theory]
    [InlineData(null, 1, 0)]
    [InlineData("25", 25, 1)]
    [InlineData("85", 85, 4)]
    public void TheMapUnlocksUpToTheSavedProgress(string saved, int levels, int worlds)
    {
        Story(saved);
        for (int n = 1; n <= 100; n++) Assert.Equal(n <= levels, Enabled(n.ToString()));
        for (int w = 1; w <= 4; w++)
        {
            Assert.Equal(w <= worlds, Enabled("NextWorld" + w));
            Assert.Equal(w <= worlds, Shown("Arrow" + w));
        }
    }

    [Fact]
    public void WorldButtonsAndScrollingMoveTheMap()
    {
        Session s = Story("100");
        Animator map = Obj("mapsScrollView").GetComponent<Animator>();
        ScrollRect scroll = Obj("mapsScrollView").GetComponent<ScrollRect>();
        // NextWorld2 sets the world parameter to 3 and PrevWorld3 sets it back to 2, so a link's
        // number is the world it leaves.
        s.Run("click NextWorld2");
        Assert.Equal(3, map.GetInteger("world"));
        s.Run("click PrevWorld3");
        Assert.Equal(2, map.GetInteger("world"));
        s.Run("press RitgthBtn", "wait 0.1", "release RitgthBtn");
        float moved = scroll.horizontalNormalizedPosition;
        Assert.True(moved > 0);
        s.Run("press LeftBtn", "wait 0.04", "release LeftBtn", "wait 0.1");
        Assert.True(scroll.horizontalNormalizedPosition < moved);
        moved = scroll.horizontalNormalizedPosition;
        s.Run("axis Horizontal 1", "wait 0.1", "axis Horizontal 0");
        Assert.True(scroll.horizontalNormalizedPosition > moved);
        s.Run("click BackButton");
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ALevelStartsWithItsWorldsTimeBonusAndRequestsAndFindingAllItsItemsWins()
    {
        Session s = Story("45");
        // Level 1 has one requested row, one item, 75 seconds and a 20-second gain per match.
        s.Run("click 1", "wait 3");
        Assert.Equal("75", TextOf("TimeText"));
        Assert.Equal("Find  1  items in 75 seconds, gaining  20  seconds per match.", TextOf("FindInstructions"));
        Assert.Single(Rows);
        Assert.False(Shown("mapsScrollView"));

        // Level 45 lies in the third world, with 55 seconds against 75 in the first and 65 in the
        // second. Its four items are spread 2, 1 and 1 over the three rows.
        s = Story("45");
        s.Run("click 45", "wait 3");
        Assert.Equal("Find  4  items in 55 seconds, gaining  10  seconds per match.", TextOf("FindInstructions"));
        Assert.Equal(new[] { 2, 1, 1 }, Enumerable.Range(0, 3).Select(i => GameEngine.findWhat[i, 1]));
        s.Play();
        s.PlayToWin();
        Assert.Equal(GameEngine.GameState.Win, Game.state);
        Assert.Equal("46", Progress);

        s = Story();
        // Calling loadLevelNumber directly starts level 3 with three rows and hides the map, just
        // as a button click does.
        Obj("mapsScrollView").GetComponent<LevelManager>().loadLevelNumber(3);
        Assert.Equal(3, Rows.Length);
        Assert.False(Shown("mapsScrollView"));
    }

    [Fact]
    public void WinningRaisesTheProgressAndNextLevelStartsTheNextLevelDirectly()
    {
        Session s = Story();
        s.Run("click 1");
        s.Play();
        s.PlayToWin();
        Assert.True(Shown("WinScreen"));
        Assert.Equal("2", Progress);
        s.Run("click NextLevel", "wait 2");
        Assert.False(Shown("mapsScrollView"));
        Assert.StartsWith("Find  2  items in 75 seconds", TextOf("FindInstructions"));
    }

    [Fact]
    public void NextLevelCrossesIntoTheNextWorldAndTheLastLevelHasNone()
    {
        // levelStart 20 starts the last level of the first world, so NextLevel leads to level 21
        // and its 65 seconds.
        Session s = Story("100", 20);
        s.Play();
        s.PlayToWin();
        s.Run("click NextLevel", "wait 2");
        Assert.StartsWith("Find  1  items in 65 seconds", TextOf("FindInstructions"));

        s = Story("100", 100);
        s.Play();
        s.PlayToWin();
        Assert.True(Shown("WinScreen"));
        Assert.False(Shown("NextLevel"));
    }

    [Fact]
    public void ProgressIsNeverLowered()
    {
        // Winning a level below the saved progress must leave the progress as it was.
        Session s = Story("50");
        s.Run("click 1");
        s.Play();
        s.PlayToWin();
        Assert.Equal(GameEngine.GameState.Win, Game.state);
        Assert.Equal("50", Progress);
    }

    [Fact]
    public void EveryLevelOfAWorldCanBeWonAndUnlocksTheNextGlobalLevel()
    {
        // Levels 41 to 60 start directly with no saved progress, and winning level 40 + n must
        // save 41 + n.
        for (int level = 1; level <= 20; level++)
        {
            Session s = Story(null, 40 + level);
            s.Play();
            s.PlayToWin();
            Assert.Equal((41 + level).ToString(), Progress);
        }
    }

    [Fact]
    public void ALevelWhoseRowsComeFromOneDrawAsksForThreeCategoriesAndCanBeWon()
    {
        // With this seed level 1-7 draws the same category first and third unless a draw checks its own rows.
        Session s = Story("20", seed: 89);
        s.Run("click 7", "wait 3");
        Assert.Equal(3, Rows.Distinct().Count());
        s.Play();
        s.PlayToWin();
        Assert.Equal(GameEngine.GameState.Win, Game.state);
    }

    [Fact]
    public void RunningOutOfTimeLosesReplayRestartsTheLevelAndMapShowsTheMap()
    {
        Session s = Story();
        s.Run("click 1");
        s.Play();
        // With no finds, 76 seconds outlasts level 1's 75-second clock, so the lose screen shows.
        s.Run("wait 76");
        Assert.True(Shown("LoseScreen"));
        s.Run("click ReplayButton", "wait 2");
        Assert.False(Shown("mapsScrollView"));
        Assert.StartsWith("Find  1  items in 75 seconds", TextOf("FindInstructions"));
        s.Play();
        s.Run("wait 76", "click MapButton", "wait 0.1");
        Assert.True(Shown("mapsScrollView") && Enabled("1"));
        s.Run("click 1", "wait 1", "key Escape", "wait 0.1");
        Assert.True(Shown("mapsScrollView"));
    }
}

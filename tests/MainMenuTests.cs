/*
 * Checks the main menu by sending text commands to a Session and then reading the scene through
 * Session's static helpers Obj, Shown and TextOf. Each test builds its own Session first, because
 * the constructor resets the shared statics and the player. Run returns only what the commands it
 * was given printed, so log asserts see nothing from earlier steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class MainMenuTests
{
    [Fact]
    public void StartUpHidesTheMenusAppliesTheSavedSoundAndEveryButtonClicks()
    {
        // The asserts before the first command check the menu as it stands right after start-up:
        // both menus hidden, music playing, effects not muted.
        Session s = new Session();
        AudioSource music = Obj("GameMusic").GetComponent<AudioSource>();
        AudioSource effects = Obj("EffectPlayer").GetComponent<AudioSource>();
        Assert.False(Shown("MenuMode"));
        Assert.False(Shown("ExitDialog"));
        Assert.True(music.isPlaying);
        Assert.False(effects.mute);

        s.Run("click PlayButton");
        // Playing a null clip between the two clicks means the clip name asserted below comes from
        // the Close click, not from the Play click.
        effects.PlayOneShot(null);
        s.Run("click CloseButton");
        Assert.Equal("Click", effects.lastOneShot.name);

        // Zero in both sound prefs turns music and effects off, and reloading MainMenu is what
        // makes the menu read them again.
        PlayerPrefs.SetInt("music", 0);
        PlayerPrefs.SetInt("effect", 0);
        s.Run("load MainMenu");
        Assert.False(music.isPlaying);
        Assert.True(effects.mute);
    }

    [Fact]
    public void PlayShowsTheModeMenuAndEachWayOfClosingItBringsTheButtonsBack()
    {
        Session s = new Session();
        // The same Session tries all three ways of closing in turn, and each pass reopens the menu
        // with Play, so every way must restore all three buttons.
        foreach (string close in new[] { "click CloseButton", "key Escape", "press MenuMode" })
        {
            s.Run("click PlayButton");
            Assert.True(Shown("MenuMode"));
            Assert.False(Shown("PlayButton") || Shown("CreditsButton") || Shown("MoreButton"));
            s.Run(close);
            Assert.False(Shown("MenuMode"));
            Assert.True(Shown("PlayButton") && Shown("CreditsButton") && Shown("MoreButton"));
        }
    }

    [Theory]
    [InlineData("FreeButton", "FreeGameMode")]
    [InlineData("HistoryButton", "HistoryGameMode")]
    [InlineData("2PlayersButton", "2PlayerScene")]
    public void EachModeButtonLoadsItsScene(string button, string scene)
    {
        Session s = new Session();
        // Because Run returns only what these three commands printed, the scene line has to come
        // from this mode button.
        Assert.Contains("scene " + scene, s.Run("click PlayButton", "click " + button, "look"));
        Assert.True(Shown("GameEngine"));
    }

    [Fact]
    public void CreditsHideTheDancersAndClosingRestartsThem()
    {
        Session s = new Session();
        Animator credits = Obj("Credits").GetComponent<Animator>();
        foreach (string close in new[] { "click CloseCreditsButton", "key Escape" })
        {
            s.Run("click CreditsButton");
            Assert.True(credits.GetBool("Credits"));
            Assert.False(Shown("AnimateObjects"));
            s.Run(close, "wait 1.6");
            Assert.False(credits.GetBool("Credits"));
            Assert.True(Shown("Dancer1"));
        }
    }

    [Fact]
    public void EscapeAsksToExitNoClosesAndYesQuits()
    {
        Session s = new Session();
        s.Run("key Escape");
        Assert.True(Shown("ExitDialog"));
        s.Run("click NoButton");
        Assert.False(Shown("ExitDialog"));
        s.Run("key Escape", "click YesButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MoreGamesOpensTheAddressOfTheOtherVersion()
    {
        Session s = new Session();
        Assert.Contains("OpenURL http://www.lanmeza.example/\n", s.Run("click MoreButton").Replace("\r", ""));
        // otherversion is static and outlives this test, so the finally sets it back to Lite for
        // the tests that follow.
        GamePlay.otherversion = OtherVersion.Win8Apps;
        try { Assert.Contains("OpenURL http://www.lanmeza.example/index.php/products/win8apps", s.Run("click MoreButton")); }
        finally { GamePlay.otherversion = OtherVersion.Lite; }
    }

    [Fact]
    public void ClearDataRemovesEverySavedPref()
    {
        Session s = new Session();
        PlayerPrefs.SetInt("HiScore", 7);
        PlayerPrefs.SetString("Levels_Info", "30");
        s.Run("click ClearDataButton");
        Assert.Empty(PlayerPrefs.All);
    }

    [Fact]
    public void TheTooltipShowsBesideTheMouseAndHidesAgain()
    {
        Session s = new Session();
        s.Run("mouse 100 200", "click InfoButton");
        Assert.Equal("im an Tooltip", TextOf("TooltipText"));
        // With the mouse at (100, 200), the tooltip sits at (150, 250), which is 50 added to each
        // coordinate.
        Assert.Equal(new Vector3(150, 250), Obj("Tooltip").transform.position);
        s.Run("click InfoButton");
        Assert.False(Shown("Tooltip"));
    }

    [Fact]
    public void DancersShowOneAtATimeAndWrapAfterTheSixth()
    {
        Session s = new Session();
        s.Run("wait 1.5");
        for (int i = 1; i <= 6; i++)
        {
            Assert.Equal(new[] { "Dancer" + i }, Enumerable.Range(1, 6).Select(n => "Dancer" + n).Where(Shown));
            // Ending dancer i's stop clip hides it within 0.4 seconds, and the next 0.2 seconds
            // bring in dancer i + 1. After Dancer6 this wraps back to Dancer1.
            s.Run("anim Dancer" + i + " Base Layer.stop", "wait 0.4");
            Assert.False(Shown("Dancer" + i));
            s.Run("wait 0.2");
        }
        Assert.Equal("Base Layer.Entry", Obj("Dancer1").GetComponent<Animator>().currentState);
    }

    [Fact]
    public void MusicAndEffectPlayersLastThroughSceneLoadsWithOneCopyEach()
    {
        Session s = new Session();
        GameObject music = Obj("GameMusic"), effects = Obj("EffectPlayer");
        s.Run("click PlayButton", "click FreeButton", "wait 1", "key Escape", "wait 0.1");
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Single fails if reloading the menu made a second MusicControl or donDestroy, and Same
        // shows that the one left is the original object.
        Assert.Same(music, Object.FindObjectsOfType<MusicControl>().Single().gameObject);
        Assert.Same(effects, Object.FindObjectsOfType<donDestroy>().Single().gameObject);
    }
}

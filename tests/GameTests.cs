/*
 * Drives the Game scene through Harness commands such as wait, tilt, touch, hit, tap, key and
 * show. Each test then checks flight, the level's outcome, the summary and pause menus and the
 * tutorials, reading the game's static state and the printed scene text. Every test builds its
 * Harness through Level, which clears the profile and sets the world and level before the scene
 * starts. The using block disposes the harness at the end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Flying, level play, summary, pause and tutorials, run from the player's Game scene.</summary>
public class GameTests
{
    /// <summary>A fresh profile at a world's level, as the menu (which starts the ads) and level
    /// selection leave it.</summary>
    static Harness Level(EnvironmentType world, int level)
    {
        // The before action runs after the harness has put the game's statics back to their start
        // values and before the scene starts. The world, level and pause flag set here are
        // therefore what the Game scene reads as it loads, and clearing first leaves a fresh
        // profile in this harness's prefs file.
        return new Harness("Game", before: () =>
        {
            PlayerProfile.ClearSavedData();
            AdunionIns.Instance.InitAdunionInsCs();
            GlobalVariables.environmentType = world;
            GlobalVariables.curLevel = level;
            GlobalVariables.bGamePaused = false;
            Time.timeScale = 1f;
        });
    }

    /// <summary>
    /// Looked up by tag on each use, so it finds the jet of whatever Game scene is loaded,
    /// including one loaded again during a test.
    /// </summary>
    static GameObject Jet { get { return GameObject.FindWithTag("Player"); } }

    [Fact]
    public void TiltSteersBrakingUsesEnergyAndOneFingerDodges()
    {
        using (Harness h = Level(EnvironmentType.Field, 1))
        {
            h.Run("wait 1");
            Vector3 start = Jet.transform.position;
            // The jet moves toward negative x, so after two seconds at a small negative tilt x
            // must have fallen by more than 20 and y risen by more than 5.
            h.Run("tilt -0.1", "wait 2");
            Assert.True(Jet.transform.position.x < start.x - 20, "the jet flies on");
            Assert.True(Jet.transform.position.y > start.y + 5, "tilting climbs");
            h.Run("touch 2 1");
            // The x scale of progressBar stands for the energy left; a two-finger touch held for
            // one second must take it below 0.9.
            Assert.True(GameObject.Find("progressBar").transform.localScale.x < 0.9f, "two fingers brake");
            h.Run("touch 1 0.5");
            // A one-finger touch of half a second rolls the jet, read as a z angle between 30 and
            // 100 degrees.
            Assert.InRange(Jet.transform.eulerAngles.z, 30f, 100f);
            int view = PlayerProfile.CurCameraView;
            h.Run("tap btnCamera");
            // The camera button cycles through three views, so view 2 wraps back to 0.
            Assert.Equal((view + 1) % 3, PlayerProfile.CurCameraView);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void WarningShowsNearTheBackLimit()
    {
        using (Harness h = Level(EnvironmentType.Field, 1))
        {
            // At three seconds the warning already reads "Pull Down" but is fully transparent.
            // After twelve more seconds the jet is between x -540 and -460, where the text reads
            // "Turn Back" and its alpha has started to rise.
            h.Run("wait 3");
            Assert.Contains("Txt_Warning: \"Warning! / Pull Down\" (alpha 0)", h.Run("show"));
            h.Run("wait 12");
            Assert.True(Jet.transform.position.x > -540 && Jet.transform.position.x < -460);
            Assert.Matches("Txt_Warning: \"Warning! / Turn Back\" \\(alpha 0\\.[1-9]", h.Run("show"));
        }
    }

    [Fact]
    public void RingsCoinsAndHitsEndTheLevelWithTheSummary()
    {
        using (Harness h = Level(EnvironmentType.Field, 3))
        {
            // One ring of six shows as passed, and one obstacle hit takes health from 100 to 67;
            // the health pack then brings it back to 100.
            h.Run("wait 1", "hit Ring", "hit Coin", "hit Obstacle");
            Assert.Contains("Txt_Rings: \"1/6\"", h.Run("show"));
            Assert.Equal(67, LevelBehaviors.PlayerHealth);
            h.Run("hit HealthPack");
            Assert.Equal(100, LevelBehaviors.PlayerHealth);
            for (int i = 0; i < 5; i++) h.Run("hit Ring");
            // After all six rings the level is still running; it ends only once no coin-tagged
            // object is left.
            Assert.False(LevelBehaviors.bLevelFinished, "the coins are not all collected yet");
            while (GameObject.FindWithTag("Coin")) h.Run("hit Coin");
            h.Run("wait 1");
            Assert.True(LevelBehaviors.bLevelWon);
            Assert.Equal(EMenu.SummaryMenu, InGameMenuSystem.instance.currentMenu);
            string shown = h.Run("wait 2", "show");
            Assert.Contains("Mission Accomplished!", shown);
            Assert.Equal(3, PlayerProfile.GetLevelStarsField(3));
            // Winning field level 3 records three stars for it and moves the field's current level
            // on to 4.
            Assert.Equal(4, PlayerProfile.CurLevelField);
            Assert.Equal(3 + 50, PlayerProfile.Coins);
        }
    }

    [Fact]
    public void LosingEveryLifeFailsTheLevel()
    {
        using (Harness h = Level(EnvironmentType.Field, 1))
        {
            PlayerProfile.CurLevelField = 1;
            // The jet of the most lives, on a field level that adds one: a ground hit still ends it.
            PlayerProfile.JetType = System.Enum.GetValues<JetType>().OrderBy(j => ConfigurationManager.instance.GetJetProperties(j).life).Last();
            // The harness started the scene before the level and jet were set here, so loading
            // Game again makes the new settings apply.
            Application.LoadLevel("Game");
            h.Run("wait 1", "hit Ground", "wait 2");
            Assert.True(LevelBehaviors.bLevelFinished);
            Assert.False(LevelBehaviors.bLevelWon);
            Assert.Equal(0, LevelBehaviors.levelStars);
            Assert.Contains("Mission Failed!", h.Run("show"));
            // A failed level ends with no stars and 10 coins, keeps the field at level 1, and
            // unlocks Newbie.
            Assert.Equal(10, PlayerProfile.Coins);
            Assert.Equal(1, PlayerProfile.CurLevelField);
            Assert.True(PlayerProfile.IsAchievementUnlocked(AchievementType.Newbie));
        }
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(2, 1)]
    public void StarsFollowTheHealthLeft(int hits, int stars)
    {
        using (Harness h = Level(EnvironmentType.Field, 4))
        {
            h.Run("wait 1");
            // Game time passes between hits. One hit must leave two stars and two hits one star,
            // with every ring and coin taken before the stars are read.
            for (int i = 0; i < hits; i++) h.Run("hit Obstacle", "wait 0.3");
            while (GameObject.FindWithTag("Ring")) h.Run("hit Ring");
            while (GameObject.FindWithTag("Coin")) h.Run("hit Coin");
            h.Run("wait 1");
            Assert.Equal(stars, LevelBehaviors.levelStars);
        }
    }

    [Fact]
    public void ContinueIsOffAfterAWorldsLastLevel()
    {
        // Level 11 is the world's last, so the summary shows Continue as off and offers Retry,
        // which loads Game again at level 11.
        using (Harness h = Level(EnvironmentType.Field, 11))
        {
            h.Run("wait 1");
            while (GameObject.FindWithTag("Ring")) h.Run("hit Ring");
            while (GameObject.FindWithTag("Coin")) h.Run("hit Coin");
            Assert.Contains("[button] btnContinue (off)", h.Run("wait 3", "show"));
            Assert.Contains("[button] btnRetry at", h.Run("show"));
            h.Run("tap btnRetry", "wait 1");
            Assert.Equal(11, GlobalVariables.curLevel);
            Assert.Equal("Game", Application.loadedLevelName);
        }
    }

    [Fact]
    public void PauseMenuResumesRestartsAndExits()
    {
        using (Harness h = Level(EnvironmentType.Field, 1))
        {
            // Pausing sets the time scale to 0, and Resume puts it back to 1 with no in-game menu
            // open.
            h.Run("wait 1", "tap btnPause", "wait 1");
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("\"Resume\"", h.Run("show"));
            h.Run("tap Resume", "wait 1");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(EMenu.None, InGameMenuSystem.instance.currentMenu);
            // Escape opens the same pause menu; Restart closes it and starts the level over, so
            // the rings passed go back to 0.
            h.Run("key Escape", "wait 1", "tap Restart", "wait 1");
            Assert.Equal(EMenu.None, InGameMenuSystem.instance.currentMenu);
            Assert.Equal(0, LevelBehaviors.RingsPassed);
            h.Run("tap btnPause", "wait 1", "tap Exit Game", "wait 1");
            Assert.Equal("Menu", Application.loadedLevelName);
            // Exit Game returns to the Menu scene and records the "gamepause" ad as shown.
            Assert.Contains("show ad gamepause", com.letang.adunion.JoyAd4Unity.Shown);
        }
    }

    [Theory]
    [InlineData(0, "Accelerator")]
    [InlineData(5, "Dodge")]
    [InlineData(6, "Brake")]
    public void FieldTutorialsHoldTheGameUntilClosed(int level, string tutorial)
    {
        // Field levels 0, 5 and 6 show the named tutorial within a second and hold the paused flag
        // until btnClose is tapped.
        using (Harness h = Level(EnvironmentType.Field, level))
        {
            h.Run("wait 1");
            Assert.Contains("\"" + tutorial + "\"", h.Run("show"));
            Assert.True(GlobalVariables.bGamePaused);
            h.Run("tap btnClose", "wait 1");
            Assert.False(GlobalVariables.bGamePaused);
        }
    }
}

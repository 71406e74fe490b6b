/*
 * Drives the Splash and Menu scenes through Harness commands, checking which menu or box is open,
 * the printed scene text and what PlayerProfile holds afterwards. Most tests start through Menu,
 * which may set up the profile before the scene loads and dismisses the daily reward box so the
 * main menu takes taps. The daily reward, music and restart tests build further harnesses with
 * freshProfile false. These start again on the same prefs file and check what was kept.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menus, run from the player's scene table and commands.</summary>
public class MenuTests
{
    /// <summary>The menu on a fresh profile, its daily reward box closed.</summary>
    static Harness Menu(Action before = null)
    {
        // The before action runs before the Menu scene starts, so profile values set in it are the
        // ones the menu reads on load. The daily reward box may be open after 1.5 seconds; only
        // then is it closed, unclaimed, so no reward coins are added.
        Harness h = new Harness("Menu", before: before);
        h.Run("wait 1.5");
        if (GameObject.Find("DailyRewardsBox(Clone)")) h.Run("tap DailyRewardsBox(Clone)/btnClose", "wait 1");
        return h;
    }

    /// <summary>
    /// Used inside before actions to start from an empty profile before test values are set.
    /// </summary>
    static void Fresh() { PlayerProfile.ClearSavedData(); }

    [Fact]
    public void SplashMakesAFreshProfileAndOpensTheMainMenu()
    {
        using (Harness h = new Harness("Splash"))
        {
            Assert.Equal(JetType.Jet_Jeppy, PlayerProfile.JetType);
            // The splash is still up at 1.9 seconds, and by 2.9 seconds the Menu scene is loaded
            // with the main menu open and the "gamestart" ad recorded.
            h.Run("wait 1.9");
            Assert.Equal("Splash", Application.loadedLevelName);
            h.Run("wait 1");
            Assert.Equal("Menu", Application.loadedLevelName);
            Assert.Equal(EMenu.MainMenu, MenuSystem.instance.currentMenu);
            Assert.Contains("\"Play\"", h.Run("show"));
            Assert.Contains("show ad gamestart", com.letang.adunion.JoyAd4Unity.Shown);
        }
    }

    [Fact]
    public void MainMenuButtonsLeadWhereTheCodeSays()
    {
        using (Harness h = Menu())
        {
            // Escape leaves the achievement list and the credits box, just as Icon_Back leaves
            // More Games and the world selection.
            h.Run("tap Icon_Achievement", "wait 1");
            Assert.Equal(EMenu.AchievementMenu, MenuSystem.instance.currentMenu);
            h.Run("key Escape", "wait 1");
            Assert.Equal(EMenu.MainMenu, MenuSystem.instance.currentMenu);
            h.Run("tap More Games", "wait 1", "tap Icon_Back", "wait 1", "tap Play", "wait 1");
            Assert.Equal(EMenu.EnvironmentSelectionMenu, MenuSystem.instance.currentMenu);
            h.Run("tap Icon_Back", "wait 1", "tap Icon_Info", "wait 1");
            Assert.True(GameObject.Find("CreditsBox(Clone)"));
            h.Run("key Escape", "wait 1", "tap Icon_Shop", "wait 1");
            // The store opens as a box over the main menu, so the current menu stays MainMenu.
            Assert.True(GameObject.Find("StoreBox(Clone)"));
            Assert.Equal(EMenu.MainMenu, MenuSystem.instance.currentMenu);
        }
    }

    [Fact]
    public void WorldsUnlockAtTheirStarCounts()
    {
        // Eight field levels at three stars each give 24 stars. That opens the forest, while the
        // ocean, which asks for 48, stays off.
        using (Harness h = Menu(() => { Fresh(); for (int i = 0; i < 8; i++) PlayerProfile.SetLevelStarsField(i, 3); }))
        {
            // Taps on the main menu's empty area (ten, a development build's shortcut) open nothing.
            for (int i = 0; i < 10; i++) h.Run("touch 1 0.1");
            string shown = h.Run("tap Play", "wait 1", "show");
            Assert.Contains("\"24/36\"", shown);
            Assert.Contains("[button] btnForest at", shown);
            Assert.Contains("[button] btnOcean (off)", shown);
            Assert.Contains("\"24/48 required.\"", shown);
            // The forest's current level reads 0 here, not the -1 that a locked world such as the
            // desert has on a fresh profile.
            Assert.Equal(0, PlayerProfile.CurLevelForest);
            h.Run("tap btnForest", "wait 1");
            Assert.Equal(EMenu.LevelSelectionMenu, MenuSystem.instance.currentMenu);
            Assert.Equal(EnvironmentType.Forest, GlobalVariables.environmentType);
        }
    }

    [Fact]
    public void LevelSelectionOpensReachedStagesAndLoadsTheGame()
    {
        // A field current level of 2 opens stage buttons up to "3" and leaves "4" off. Two stars
        // on level 0 light two of Stage1's star marks.
        using (Harness h = Menu(() => { Fresh(); PlayerProfile.CurLevelField = 2; PlayerProfile.SetLevelStarsField(0, 2); }))
        {
            string shown = h.Run("tap Play", "wait 1", "tap btnField", "wait 1", "show");
            Assert.Contains("[button] button \"3\" at", shown);
            Assert.Contains("[button] button \"4\" (off)", shown);
            Assert.Equal(2, GameObject.Find("Stage1").GetComponentsInChildren<tk2dTextMesh>().Count(t => t.text == "*" && t.renderer.enabled));
            // Tapping the locked "4" loads nothing. Tapping "3" shows the loading box within half
            // a second and the Game scene a second later, at level ID 2, since IDs start at 0
            // while labels start at 1.
            h.Run("tap 4", "wait 2");
            Assert.Equal("Menu", Application.loadedLevelName);
            h.Run("tap 3", "wait 0.5");
            Assert.True(GameObject.Find("LoadingBox(Clone)"));
            h.Run("wait 1");
            Assert.Equal("Game", Application.loadedLevelName);
            Assert.Equal(2, (int)GlobalVariables.gameLevel.ID);
            Assert.Contains("\"Level - 3\"", h.Run("show"));
        }
    }

    [Fact]
    public void AchievementsUnlockWithBannerListAndKiipMoment()
    {
        // With 60 rings set before the scene starts, Rookie unlocks as the menu loads and is
        // reported as a Kiip moment. The banner may have been printed during the start or only
        // now, so both outputs are searched.
        using (Harness h = Menu(() => { Fresh(); PlayerProfile.RingsPassed = 60; }))
        {
            Assert.True(PlayerProfile.IsAchievementUnlocked(AchievementType.Rookie));
            Assert.Contains("Rookie", Kiip.Moments);
            Assert.Contains("Txt_AchievementName: \"", h.Output + h.Run("show"));
            string list = h.Run("tap Icon_Achievement", "wait 1.5", "show");
            // The list shows the ring count against the next goal of 200.
            Assert.Contains("\"60/200\"", list);
            Assert.Contains("\"Fly through 200 rings.\"", list);
        }
    }

    [Fact]
    public void JetsAreBoughtWithEnoughCoinsOnly()
    {
        // With 300 coins Jolly is refused. Jay is bought after confirming and leaves 100 coins, so
        // it cost 200; it is then unlocked and equipped.
        using (Harness h = Menu(() => { Fresh(); PlayerProfile.Coins = 300; }))
        {
            h.Run("tap Icon_Shop", "wait 1", "tap Jet_Jolly/btnEqiup", "wait 1");
            Assert.Contains("Not enough coins", h.Run("show"));
            h.Run("tap MessageBox(Clone)/btnOK", "wait 1", "tap Jet_Jay/btnEqiup", "wait 1", "tap MessageBox(Clone)/btnOK", "wait 1");
            Assert.Equal(100, PlayerProfile.Coins);
            Assert.Equal(JetType.Jet_Jay, PlayerProfile.JetType);
            Assert.True(PlayerProfile.IsJetUnlocked(JetType.Jet_Jay));
            Assert.Contains("\"Equipped\"", h.Run("show"));
        }
    }

    [Fact]
    public void CoinPacksGoToBillingWhichAnswersUnpaid()
    {
        // The store's coin packs are offered on builds without AdUnion.
        using (Harness h = Menu(() => GlobalVariables.bAdUnionOn = false))
        {
            // Billing answers with an error, and the coins stay at the 0 of a fresh profile whose
            // daily reward was never claimed.
            h.Run("tap Icon_Shop", "wait 1", "tap btnSmallCoinsPack", "wait 1");
            Assert.Contains("Error while purchasing item.", h.Run("show"));
            Assert.Equal(0, PlayerProfile.Coins);
        }
    }

    [Fact]
    public void DailyRewardOpensOnItsDayAndPaysOnce()
    {
        using (Harness h = new Harness("Menu"))
        {
            // The first claim on a new prefs file pays 200 coins and counts as day 1.
            h.Run("wait 1.5", "tap btnClaim", "wait 1");
            Assert.Equal(200, PlayerProfile.Coins);
            Assert.Equal(1, PlayerProfile.CurDay);
        }
        using (Harness h = new Harness("Menu", freshProfile: false))
        {
            // A second start on the same file the same day opens no box.
            h.Run("wait 1.5");
            Assert.False(GameObject.Find("DailyRewardsBox(Clone)"), "not again on the same day");
        }
        // Moving LifeStartTime back a day before the start opens the box again, and each later day
        // pays 50 more. This claim adds 250 (200 to 450) and the next adds 300 (450 to 750).
        using (Harness h = new Harness("Menu", freshProfile: false, before: () => PlayerProfile.LifeStartTime = DateTime.UtcNow.AddDays(-1).ToString()))
        {
            h.Run("wait 1.5", "tap btnClaim", "wait 1");
            Assert.Equal(450, PlayerProfile.Coins);
        }
        using (Harness h = new Harness("Menu", freshProfile: false, before: () => PlayerProfile.LifeStartTime = DateTime.UtcNow.AddDays(-1).ToString()))
        {
            h.Run("wait 1.5", "tap btnClaim", "wait 1");
            Assert.Equal(750, PlayerProfile.Coins);
        }
    }

    [Fact]
    public void RatingPromptAfterFieldLevelFive()
    {
        using (Harness h = Menu(() => { Fresh(); PlayerProfile.CurLevelField = 5; }))
        {
            // With the field at level 5, the rating box is open after four seconds. Rate sets the
            // flag and opens the store link last.
            h.Run("wait 4");
            h.Run("tap RatingBox(Clone)/btnRate", "wait 1");
            Assert.True(PlayerProfile.Rating);
            Assert.Equal(Config_Links.GetStoreLink(), Application.OpenedURLs.Last());
        }
        using (Harness h = Menu(() => { Fresh(); PlayerProfile.CurLevelField = 5; }))
        {
            // Later only closes the box, leaving the flag unset.
            h.Run("wait 4", "tap RatingBox(Clone)/btnLater", "wait 1");
            Assert.False(PlayerProfile.Rating);
            Assert.False(GameObject.Find("RatingBox(Clone)"));
        }
    }

    [Fact]
    public void MusicMuteIsRememberedAndTheQuitPromptAsks()
    {
        using (Harness h = Menu())
        {
            // btnOn mutes the music, setting the flag and the MenuMusic volume to 0.
            h.Run("tap btnOn", "wait 0.5");
            Assert.True(PlayerProfile.MuteMusic);
            Assert.Equal(0f, GameObject.Find("MenuMusic").audio.volume);
            // Icon_Exit records the "gameexit" ad and asks in a message box. btnClose cancels,
            // while btnOK requests quitting.
            h.Run("tap Icon_Exit", "wait 1");
            Assert.Contains("show ad gameexit", com.letang.adunion.JoyAd4Unity.Shown);
            h.Run("tap MessageBox(Clone)/btnClose", "wait 1");
            Assert.False(Engine.QuitRequested);
            h.Run("tap Icon_Exit", "wait 1", "tap MessageBox(Clone)/btnOK");
            Assert.True(Engine.QuitRequested);
        }
        using (Harness h = new Harness("Menu", freshProfile: false))
        {
            // On the next start the toggle shows btnOff, so the mute was read back from the prefs
            // file.
            Assert.Contains("[button] btnOff at", h.Run("wait 1.5", "show"));
        }
    }

    [Fact]
    public void ProfileSurvivesARestart()
    {
        using (Harness h = Menu())
        {
            // Plays field level 1 from the menus: it closes the tutorial, passes three rings and
            // two coins to win, then exits the summary.
            h.Run("tap Play", "wait 1", "tap btnField", "wait 1", "tap 1", "wait 2", "tap btnClose", "wait 0.5",
                "hit Ring", "hit Ring", "hit Ring", "hit Coin", "hit Coin", "wait 3", "tap btnExit", "wait 2");
            Assert.Equal(1, PlayerProfile.CurLevelField);
        }
        using (Harness h = new Harness("Splash", freshProfile: false))
        {
            // A new start from Splash on the same file keeps the level, the three stars and the
            // coin count, which the menu shows as 22.
            h.Run("wait 3");
            Assert.Equal(1, PlayerProfile.CurLevelField);
            Assert.Equal(3, PlayerProfile.GetLevelStarsField(0));
            Assert.Contains("txtCoins: \"22\"", h.Run("show"));
        }
    }
}

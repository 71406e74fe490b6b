/*
 * Checks PlayerProfile directly, without starting a scene: the defaults of a fresh profile, stars
 * and scores kept per world, and values read back from the prefs file. Tests in every class share
 * the game's statics and PlayerPrefs, so the assembly attribute turns off parallel runs.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The player profile, through PlayerProfile and the PlayerPrefs file.</summary>
public class ProfileTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a reset engine, its own random
    /// prefs file and a cleared profile.
    /// </summary>
    public ProfileTests()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "jetstunt3d-tests", Path.GetRandomFileName(), "prefs.json");
        PlayerProfile.ClearSavedData();
    }

    [Fact]
    public void FreshProfileOpensTheFieldWithJeppy()
    {
        Assert.True(PlayerProfile.IsEnvironmentUnlocked(EnvironmentType.Field));
        Assert.False(PlayerProfile.IsEnvironmentUnlocked(EnvironmentType.Forest));
        Assert.Equal(JetType.Jet_Jeppy, PlayerProfile.JetType);
        Assert.True(PlayerProfile.IsJetUnlocked(JetType.Jet_Jeppy));
        Assert.False(PlayerProfile.IsJetUnlocked(JetType.Jet_Jay));
        Assert.Equal(0, PlayerProfile.CurLevelField);
        // Only the field is open, at level 0; a locked world such as the desert reads -1.
        Assert.Equal(-1, PlayerProfile.CurLevelDesert);
        // Each world keeps 30 star and score entries even while locked.
        Assert.Equal(30, PlayerProfile.GetLevelStarsArrayOcean().Length);
        Assert.Equal(30, PlayerProfile.GetLevelScoresArrayDesert().Length);
        Assert.False(PlayerProfile.IsAchievementUnlocked(AchievementType.GoldenMedal));
        Assert.NotEqual(string.Empty, PlayerProfile.LifeStartTime);
    }

    [Fact]
    public void StarsAreKeptPerWorldAndSummed()
    {
        PlayerProfile.SetLevelStarsField(0, 3);
        PlayerProfile.SetLevelStarsForest(2, 2);
        PlayerProfile.SetLevelStarsDesert(11, 1);
        PlayerProfile.SetLevelScoresOcean(4, 1200);

        // Stars are kept per world and level, giving 3 + 2 + 1 = 6 in all; the ocean score does
        // not count toward stars.
        Assert.Equal(3, PlayerProfile.TotalStarsField());
        Assert.Equal(0, PlayerProfile.TotalStarsOcean());
        Assert.Equal(6, PlayerProfile.GetTotalStars());
        Assert.Equal(2, PlayerProfile.GetLevelStarsForest(2));
        Assert.Equal(0, PlayerProfile.GetLevelStarsField(2));
        Assert.Equal(1200, PlayerProfile.GetLevelScoresOcean(4));
        Assert.Equal(0, PlayerProfile.GetLevelScoresField(4));
    }

    [Fact]
    public void ProfileIsReadBackFromTheFile()
    {
        PlayerProfile.Coins = 450;
        PlayerProfile.UnlockJet(JetType.Jet_Nosy);
        PlayerProfile.JetType = JetType.Jet_Nosy;
        PlayerProfile.SetLevelStarsField(5, 2);
        PlayerProfile.UnlockAchievement(AchievementType.Newbie);
        PlayerProfile.MuteMusic = true;

        // Reload reads the file again, so the values checked below come from what was written to
        // it.
        PlayerPrefs.Reload();

        Assert.Equal(450, PlayerProfile.Coins);
        Assert.Equal(JetType.Jet_Nosy, PlayerProfile.JetType);
        Assert.True(PlayerProfile.IsJetUnlocked(JetType.Jet_Nosy));
        Assert.Equal(2, PlayerProfile.GetLevelStarsField(5));
        Assert.True(PlayerProfile.IsAchievementUnlocked(AchievementType.Newbie));
        Assert.True(PlayerProfile.MuteMusic);
    }
}

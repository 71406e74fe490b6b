using UnityEngine;
using Xunit;

/// <summary>Menu jobs, run from the player's scene table and commands.</summary>
public class MenuTests
{
    [Fact]
    public void SplashMakesAFreshProfileAndOpensTheMainMenu()
    {
        using (Harness h = new Harness("Splash"))
        {
            Assert.Equal(JetType.Jet_Jeppy, PlayerProfile.JetType);
            h.Run("wait 1.9");
            Assert.Equal("Splash", Application.loadedLevelName);
            h.Run("wait 1");
            Assert.Equal("Menu", Application.loadedLevelName);
            Assert.Equal(EMenu.MainMenu, MenuSystem.instance.currentMenu);
            Assert.Contains("\"Play\"", h.Run("show"));
        }
    }
}

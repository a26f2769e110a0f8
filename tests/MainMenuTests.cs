/*
 * Drives the main menu through Run's command script and checks what it draws, what it logs and
 * where its buttons lead. Each test builds a fresh Run, advances frames so the menu can draw,
 * clicks a button by its style name, then reads the printed screen, the log, Host state or the
 * menu script's fields.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void MenuOpensWithItsArtAndAsksForAds()
    {
        Run run = new Run();
        string shown = run.Do("frames 2;screen");
        // The newlines on both sides make the background a whole line, covering the full 1280 by
        // 720 frame from the origin.
        Assert.Contains("\ntexture Background 0,0 1280,720\n", shown);
        // Only the start of each element's line is matched, so their positions are not fixed by
        // this test.
        foreach (string part in new[] { "texture lines ", "toggle SoundBtnStyle ", "button PlayBtnStyle ", "button RateBtnStyle ",
            "button MoreAppsStyle ", "button ShareBtnStyle ", "button ExitBtnStyle " })
            Assert.Contains(part, shown);
        MainMenuScript menu = Run.Script<MainMenuScript>("MainMenu");
        Assert.Equal("btnPlay", menu.PlayBtnStyle.normal.background.name);
        // Output holds everything printed since the Run was built, so ad requests made at startup
        // are seen.
        Assert.Contains("log ads: ShowBanner", run.Output);
        Assert.Contains("log ads: ShowAdmobInterstitial", run.Output);
    }

    [Fact]
    public void SoundToggleTurnsTheVolumeOffAndOnAndTheHighwayStartsPausedWhenOff()
    {
        Run run = new Run();
        MainMenuScript menu = Run.Script<MainMenuScript>("MainMenu");
        // A frame must pass before the click so the toggle has been drawn; the printed line ends
        // with its state.
        Assert.Matches("toggle SoundBtnStyle [^\n]* off", run.Do("frames 1;click SoundBtnStyle;frames 1;screen"));
        Assert.False(GameControl.GetInstance().VolumeOn);
        // The pressed style swaps its background texture, so the art follows the volume flag.
        Assert.Equal("btnSoundPressed", menu.SoundBtnStyle.normal.background.name);
        Assert.Matches("toggle SoundBtnStyle [^\n]* on", run.Do("click SoundBtnStyle;frames 1;screen"));
        Assert.True(GameControl.GetInstance().VolumeOn);
        // With the volume off again, going through the selection onto the highway must leave the
        // audio listener paused.
        run.Do("click SoundBtnStyle;frames 1;click PlayBtnStyle;frames 2;click StartBtnStyle;frames 2");
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void PlayCoversTheMenuWithLoadingAndLoadsTheSelection()
    {
        Run run = new Run();
        // Play prints the level it loads, 1, as the last output of that frame.
        Assert.EndsWith("level 1\n", run.Do("frames 1;click PlayBtnStyle;frames 1"));
        Assert.Equal("Loading...", Host.LastFrame[^1].text);
    }

    [Fact]
    public void RateAndMoreAppsOpenTheirStoreAddresses()
    {
        Run run = new Run();
        run.Do("frames 1");
        // Each click prints one open line with its address, in click order.
        string opened = run.Do("click RateBtnStyle;frames 1;click MoreAppsStyle;frames 1");
        Assert.Equal("open https://play.google.com/store/apps/details?id=com.example.turbospeedracing.free\n"
            + "open https://play.google.com/store/apps/developer?id=Example+Studio\n", opened);
    }

    [Fact]
    public void ExitQuits()
    {
        Run run = new Run();
        run.Do("frames 1");
        // The exact match shows that nothing prints after quitting, not even the screen command.
        Assert.Equal("quit\n", run.Do("click ExitBtnStyle;frames 1;frames 1;screen"));
        Assert.True(Host.Quit);
    }
}

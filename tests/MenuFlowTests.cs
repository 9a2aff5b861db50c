/*
 * Follows the menus around a battle: the victory panel's buttons, the plays counter with its
 * thirty-minute refill and ad refills, the settings panel, the about link with the leaderboard,
 * and the toast. Tests act through Player and read Screen, whose lines name the scene, the open
 * panels and labelled texts, or else read PreferenceHelper, PlayerPrefs or the log. Host.SetAd
 * sets how later ad clicks respond.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using StandIn;
using Xunit;

public class MenuFlowTests : GameTest
{
    [Fact]
    public void TheVictoryPanelRetriesGoesOnOrExits()
    {
        // Read before the battle: TryAgain must keep this challenge and Next must raise it by one.
        int challenge = GlobalSettings.CurrentChallange;
        StartBattle("RushButton");
        Player.Wait(61);
        Player.Click("TryAgainButton");
        Assert.Contains("Open panels: StartPanel", Screen);
        Assert.Equal(challenge, GlobalSettings.CurrentChallange);
        Player.Click("StartButton");
        Player.Wait(61);
        Player.Click("NextButton");
        Assert.Contains("Open panels: StartPanel", Screen);
        Assert.Equal(challenge + 1, GlobalSettings.CurrentChallange);
        Player.Click("StartButton");
        // This third battle spends the last of the three plays. After it, neither TryAgain nor
        // Next starts a battle: the plays panel opens over the victory panel and the challenge
        // stays unchanged.
        Assert.Equal(0, PreferenceHelper.RemainingPlays);
        Player.Wait(61);
        Player.Click("TryAgainButton");
        Player.Click("NextButton");
        Assert.Contains("Open panels: VictoryPanel, PlaysPanel", Screen);
        Assert.Equal(challenge + 1, GlobalSettings.CurrentChallange);
        Player.Click("VictoryExitButton");
        Assert.Contains("Scene: WordMenu", Screen);
    }

    [Fact]
    public void PlaysRefillAfterThirtyMinutesOrThroughAFinishedAd()
    {
        Assert.Contains("PlaysText: 3", Screen);
        // With one play left, a single battle empties the counter and starts the refill, which bar
        // two counts up to 1800 seconds from near zero.
        PreferenceHelper.RemainingPlays = 1;
        StartBattle("RushButton");
        Player.Click("ExitButton");
        Player.Click("BackButton");
        Assert.Contains("PlaysText: 0", Screen);
        MainMenuController menu = Find<MainMenuController>();
        Assert.Equal(1800, menu.playsPercentageBarTwo.maxValue);
        Assert.True(menu.playsPercentageBarTwo.currentValue < 5);

        // Moving the end time 1800 seconds back makes the refill due. One frame later there are 3
        // plays and bar two's maximum is 1.
        PreferenceHelper.PlaysEndTime = DateTime.Now.AddSeconds(-1800);
        Player.Wait(Player.FrameTime);
        Assert.Contains("PlaysText: 3", Screen);
        Assert.Equal(1, menu.playsPercentageBarTwo.maxValue);

        // A finished ad adds three plays, from 3 to 6, and bar one's maximum follows. A skipped ad
        // adds none, and with no ad ready a toast says so.
        Player.Click("PlaysAdButton");
        Assert.Contains("PlaysText: 6", Screen);
        Assert.Equal(6, menu.playsPercentageBarOne.maxValue);
        Host.SetAd(true, ShowResult.Skipped);
        Player.Click("PlayCounterAdButton");
        Assert.Contains("PlaysText: 6", Screen);
        Host.SetAd(false, ShowResult.Finished);
        Player.Click("PlayCounterAdButton");
        Assert.Contains("ToastText: NO AD READY", Screen);
        Assert.Contains("PlaysText: 6", Screen);
    }

    [Fact]
    public void SettingsAreStoredAppliedAndReadBackAndResetClearsThem()
    {
        AudioSource music = Find<SoundManager>().musicSource;
        Assert.True(music.isPlaying);
        // Changes apply at once: the music volume follows its slider and the toggle stops the
        // music. Leaving the menu and coming back, the settings panel reads the stored values
        // back.
        Player.Slide("MusicSlider", 0.2f);
        Assert.Equal(0.2f, music.volume);
        Player.Slide("SfxSlider", 0.4f);
        Player.Toggle("MusicToggle");
        Assert.False(music.isPlaying);
        Player.Toggle("SfxToggle");
        Assert.False(PreferenceHelper.SfxEnabled);

        Player.Click("RushButton");
        Player.Click("BackButton");
        SettingPanelController settings = Find<SettingPanelController>();
        Assert.False(settings.musicButton.isOn);
        Assert.False(settings.sfxButton.isOn);
        Assert.Equal(0.2f, settings.musicSlider.value);
        Assert.Equal(0.4f, settings.sfxSlider.value);

        // Reset deletes the stored music keys, and the music plays again.
        Player.Click("ResetButton");
        Assert.False(PlayerPrefs.HasKey("music"));
        Assert.False(PlayerPrefs.HasKey("music_vol"));
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void AboutsLinkOpensItsAddressAndTheLeaderboardShowsReportedScores()
    {
        Player.Click("LinkButton");
        // OpenURL's effect is seen only as a log line.
        Assert.Contains("OpenURL: https://example.com/word-search", log.ToString());
        StartBattle("SurvivalButton");
        DragWord(Words[0]);
        // After the find, six timeouts of 12 seconds each, 72 seconds in all, end the Survival
        // battle, so 73 seconds covers them. The single find's 100 is then reported to the
        // Survival board.
        Player.Wait(73);
        Player.Click("VictoryExitButton");
        Player.Click("BackButton");
        Player.Click("LeaderboardButton");
        Assert.Contains("Leaderboard YOUR_SURVIVAL_LEADERBOARD_ID: 100", log.ToString());
    }

    [Fact]
    public void AToastShowsAndHidesAfterFiveSeconds()
    {
        UIToast.Show("hello");
        // At 4.9 seconds the toast is still open. 0.2 seconds later the second Screen line, the
        // open-panels list, no longer names it.
        Player.Wait(4.9f);
        Assert.Contains("Open panels: Toast", Screen);
        Assert.Contains("ToastText: hello", Screen);
        Player.Wait(0.2f);
        Assert.DoesNotContain("Toast", Screen.Split('\n')[1]);
    }
}

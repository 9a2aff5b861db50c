/*
 * Checks that each mode button opens the word menu titled for that mode. It also checks that a
 * category then opens the battle with that mode's controller and rule text, or the plays panel
 * once no plays remain.
 */
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void RushAndSurvivalOpenTheWordMenuAndBackReturns()
    {
        Player.Click("RushButton");
        Assert.Contains("Scene: WordMenu", Screen);
        Assert.Contains("CategoryTitle: RUSH", Screen);
        Player.Click("BackButton");
        Assert.Contains("Scene: MainMenu", Screen);
        Player.Click("SurvivalButton");
        Assert.Contains("CategoryTitle: SURVIVAL", Screen);
    }

    [Fact]
    public void ACategoryOpensTheBattleInTheChosenModeOrThePlaysPanel()
    {
        Player.Click("SurvivalButton");
        Player.Click("MasterButton");
        Assert.Contains("Scene: Battle_1", Screen);
        Assert.Contains("RuleText: Find words to reset the clock. If the clock reaches zero, six times, it's Game Over.", Screen);
        Assert.IsType<SurvivalMode>(Find<BattleController>());

        Player.Click("ExitButton");
        Player.Click("BackButton");
        Player.Click("RushButton");
        // The plays are emptied after the word menu opens, so only the category click meets the
        // empty counter.
        PreferenceHelper.RemainingPlays = 0;
        Player.Click("MasterButton");
        Assert.Contains("Scene: WordMenu", Screen);
        Assert.Contains("Open panels: PlaysPanel", Screen);
    }
}

/*
 * The jobs from start-up to the coding screen, and back from the map.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Boots a fresh game in each test and clicks through the main menu, tutorial page, learning links,
/// player-count choice, coding screen and the way back from the map. Assertions read the host's
/// "show" dump and the "Analytics:" and "OpenURL:" lines that commands print. The tests check
/// several things: the GameManager stays the same instance across scene loads, and choosing a mode
/// clears a player turn and tower behaviours left from an earlier game. They also check that each
/// level offers its own blocks, and that a message box holds pointer input until it is dismissed.
/// </summary>
public class MenuTests
{
    [Fact]
    public void StartUpOpensTheMainMenuWithTheGameManagerKept()
    {
        Play play = new Play();
        string menu = play.Show();
        Assert.Contains("scene Main Menu", menu);
        Assert.Contains("\"Play\"", menu);
        Assert.Equal(1, Play.Game.level);
        GameManager kept = Play.Game;
        play.Do(Play.PlayButton);
        Assert.Contains("scene ChoosePlayer", play.Show());
        // Unity's bool conversion on kept is false for a destroyed object, so this needs the
        // manager both alive and unchanged after the scene load.
        Assert.True(kept && kept == Play.Game);
    }

    [Fact]
    public void TutorialPageOpensAndGoesBack()
    {
        Play play = new Play();
        play.Do(Play.Tutorial);
        string tutorial = play.Show();
        Assert.Contains("Tutorial Canvas [", tutorial);
        Assert.DoesNotContain("Menu Canvas [", tutorial);
        play.Do(Play.Back);
        string menu = play.Show();
        Assert.Contains("Menu Canvas [", menu);
        Assert.DoesNotContain("Tutorial Canvas [", menu);
    }

    [Fact]
    public void LearningLinksRecordTheirEventAndOpenTheirPage()
    {
        Play play = new Play();
        string codeCombat = play.Do("click 500 200");
        Assert.Contains("Analytics: code_combat_clicked", codeCombat);
        Assert.Contains("OpenURL: https://codecombat.com/", codeCombat);
        string codecademy = play.Do("click 780 200");
        Assert.Contains("Analytics: codecademy_clicked", codecademy);
        Assert.Contains("OpenURL: https://www.codecademy.com/", codecademy);
    }

    [Fact]
    public void ChoosingPlayersSetsTheModeAndOpensTheCodingScreen()
    {
        Play play = new Play();
        play.Do(Play.PlayButton);
        // As left by an earlier game that stopped on player two's turn.
        Play.Game.currentPlayer = PlayerNumber.PLAYER_TWO;
        // A leftover behaviour is seeded so Assert.Empty below proves that choosing a mode clears
        // the list.
        Play.Game.towerBehaviors.Add(ScriptableObject.CreateInstance<TowerBehavior>());
        Assert.Contains("Analytics: two_player_clicked", play.Do(Play.TwoPlayers));
        Assert.Contains("scene CodeSnapGrid", play.Show());
        Assert.Equal(GameMode.TWO_PLAYER, Play.Game.currentGameMode);
        Assert.Equal(PlayerNumber.PLAYER_ONE, Play.Game.currentPlayer);
        Assert.Empty(Play.Game.towerBehaviors);

        // The same stale state is set up on a new game to check the single-player button resets it
        // too.
        play = new Play();
        play.Do(Play.PlayButton);
        Play.Game.currentPlayer = PlayerNumber.PLAYER_TWO;
        Play.Game.towerBehaviors.Add(ScriptableObject.CreateInstance<TowerBehavior>());
        Assert.Contains("Analytics: single_player_clicked", play.Do(Play.OnePlayer));
        Assert.Equal(GameMode.SINGLE_PLAYER, Play.Game.currentGameMode);
        Assert.Equal(PlayerNumber.PLAYER_ONE, Play.Game.currentPlayer);
        Assert.Empty(Play.Game.towerBehaviors);
    }

    [Theory]
    [InlineData(1, "Welcome to Tower Code!", "choices=[*enemyIsSoldier*, enemyIsWizard, enemyIsGolem]")]
    [InlineData(2, "Use this 'if' block", "choices=[*enemyIsSoldier*, enemyIsWizard]")]
    [InlineData(3, "There's a new enemy approaching!", "choices=[*enemyIsSoldier*, enemyIsWizard, enemyIsGolem]")]
    public void CodingScreenShowsTheLevelsBlocksAndTutorialMessage(int level, string message, string choices)
    {
        Play play = new Play();
        play.Do("level " + level, Play.PlayButton);
        // The code-screen event reports the level and the mode chosen just before.
        Assert.Contains("Analytics: code_screen_start {level_num: " + level + ", gameplay_mode: SINGLE_PLAYER}", play.Do(Play.OnePlayer));
        string screen = play.Show();
        Assert.Contains(message, screen);
        Assert.Contains("CodeBlockArrow [", screen);
        Assert.Contains("CodeBlockMagic [", screen);
        // On level 1 the if block is absent, so the choices string must be missing as well. On
        // levels 2 and 3 the dropdown lists the choices with the first one starred.
        Assert.Equal(level >= 2, screen.Contains("CodeBlockIf ["));
        Assert.Equal(level >= 2, screen.Contains(choices));
        Assert.Equal(level == 3, screen.Contains("CodeBlockRandom ["));
        Assert.Contains("StartButton [1030,25 to 1230,105] sprite=StartSprite", screen);
        Assert.Contains("Tower Image [990,620 to 1090,720] sprite=BasicTower ", screen);
        Assert.Contains("\"Player One\"", screen);
        // The manager's references must be the very singletons the coding screen created.
        Assert.True(Play.Game.codeBoxManager == CodeBoxManager.instance && Play.Game.getCodeBlocks == GetCodeBlocks.instance);
    }

    [Fact]
    public void TwoPlayersStartWithPlayerOneAndNoTutorialMessage()
    {
        // In two-player mode ToCodeScreen skips Dismiss, and no tutorial box appears to need it.
        string screen = new Play().ToCodeScreen(1, twoPlayers: true).Show();
        Assert.DoesNotContain("MessageBox", screen);
        Assert.Contains("sprite=NextPlayer", screen);
        Assert.Contains("\"Player One\"", screen);
    }

    [Fact]
    public void MessageBoxHoldsThePointerUntilDismissedThenCallsBack()
    {
        Play play = new Play();
        play.Do(Play.PlayButton, Play.OnePlayer);
        bool dismissed = false;
        // This second box opens on top of the level's welcome message.
        MessageBoxHelper.showMessageBox("Second", () => dismissed = true);
        // The press lands on the arrow block's toolbar spot, yet the open box holds it.
        // blocksTouched staying 0 shows no block received it.
        play.Do("wait 1", Play.AtPoint("press", 1130, Play.ArrowY));
        Assert.False(dismissed);
        Assert.Equal(0, CodeBoxManager.instance.blocksTouched);
        // Releasing dismisses only the top box and runs its callback. The welcome message beneath
        // stays until its own Dismiss.
        play.Do("release");
        Assert.True(dismissed);
        Assert.Contains("Welcome to Tower Code!", play.Show());
        play.Do(Play.Dismiss);
        Assert.DoesNotContain("MessageBox", play.Show());
    }

    [Fact]
    public void BackToCodingStartsAFreshScreenWithPlayerOne()
    {
        Play play = new Play().ToCodeScreen(1, twoPlayers: true);
        play.Do(Play.Start, Play.Start);
        Assert.Contains("scene Map", play.Show());
        play.Do(Play.BackToCode);
        string screen = play.Show();
        Assert.Contains("scene CodeSnapGrid", screen);
        Assert.Contains("\"Player One\"", screen);
        Assert.Empty(Play.Game.towerBehaviors);
        // Every block left must be over the toolbar, so none of the earlier program survives on
        // the new screen.
        Assert.DoesNotContain(Play.All<CodeBlock>(), block => !block.IsOverToolbar());
    }
}

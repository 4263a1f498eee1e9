/*
 * Building a program on the coding screen by dragging blocks, and pressing Start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the block-coding screen through the Play helper, which drags between screen points and
/// sends commands, and checks the resulting program, the printed scene and the tower behaviours
/// that Start hands to the game. Program() is the list the tests compare after each drag: the names
/// of the blocks GetTopLayer gives, in its order. Each test starts from a new Play brought to the
/// code screen, sometimes with a level number (2 shows as level_name: 2 in the analytics line) or
/// for two players. Start either fails with a hint and a start_button_failed line, or goes on to
/// the next player's code screen or to the Map scene.
/// </summary>
public class CodingTests
{
    private static List<string> Program()
    {
        return GetCodeBlocks.instance.GetTopLayer().Select(block => block.name).ToList();
    }

    [Fact]
    public void ProgramBuiltByDraggingBecomesTheTowersBehaviour()
    {
        Play play = new Play().ToCodeScreen(2);
        play.Drag(Play.IfX, Play.IfY, 300, 300);
        // Chooses option 1 on the if block, which the asserts below read back as the
        // ENEMY_IS_WIZARD condition.
        play.Do(Play.AtPoint("choose", 150, Play.Row(0)) + " 1");
        play.Drag(1130, Play.MagicY, 100, Play.Row(0));
        play.Drag(1130, Play.ArrowY, 300, 300);
        play.Drag(1130, Play.MagicY, 300, 200);
        // Blocks print with their rectangle: a placed magic block spans 200 by 50, from 50,620 to
        // 250,670.
        Assert.Contains("CodeBlockMagic(Clone) [50,620 to 250,670]", play.Show());

        string start = play.Do(Play.Start);
        // Four blocks in all: the if block, plus the magic, arrow and magic blocks dragged after
        // it.
        Assert.Contains("Analytics: start_button_clicked {total_blocks: 4, num_if_blocks: 1, level_name: 2, gameplay_mode: SINGLE_PLAYER, total_blocks_touched: 4}", start);
        Assert.Contains("scene Map", play.Show());
        // One player gives one behaviour: its static attack is MAGIC, and its single condition
        // changes the tower to magic when the enemy is a wizard.
        TowerBehavior behavior = Assert.Single(Play.Game.towerBehaviors);
        Assert.Equal(AttackType.MAGIC, behavior.staticAttackType);
        Condition condition = Assert.Single(behavior.getConditions());
        Assert.Equal(ConditionType.ENEMY_IS_WIZARD, condition.type);
        Assert.Equal(new[] { ActionType.CHANGE_TO_MAGIC }, condition.actions);
    }

    [Fact]
    public void TwoPlayersEachBuildTheirProgramBeforeTheMap()
    {
        Play play = new Play().ToCodeScreen(1, twoPlayers: true);
        play.Drag(1130, Play.ArrowY, 300, 300);
        play.Do(Play.Start);
        string second = play.Show();
        // After player one presses Start, the code screen loads again for Player Two, with the
        // second tower's sprite and an empty program.
        Assert.Contains("scene CodeSnapGrid", second);
        Assert.Contains("\"Player Two\"", second);
        Assert.Contains("sprite=BasicTower2", second);
        Assert.Contains("StartButton [1030,25 to 1230,105] sprite=StartSprite", second);
        Assert.Empty(Program());

        play.Drag(1130, Play.MagicY, 300, 300);
        play.Do(Play.Start);
        Assert.Contains("scene Map", play.Show());
        // Behaviours come in player order, and the current player is back to player one on the
        // map.
        Assert.Equal(new[] { AttackType.ARROW, AttackType.MAGIC }, Play.Game.towerBehaviors.Select(b => b.staticAttackType));
        Assert.Equal(PlayerNumber.PLAYER_ONE, Play.Game.currentPlayer);
    }

    [Fact]
    public void BlocksAreInsertedMovedAndDeletedWithTheRowsKeptClosed()
    {
        Play play = new Play().ToCodeScreen(2);
        play.Drag(1130, Play.ArrowY, 300, 300);
        play.Drag(1130, Play.MagicY, 300, 300);
        // Dropped on the arrow from below, a new block goes in the row under it.
        play.Drag(1130, Play.ArrowY, 100, Play.Row(0));
        Assert.Equal(new[] { "CodeBlockMagic(Clone)", "CodeBlockArrow(Clone)", "CodeBlockArrow(Clone)" }, Program());
        // nextYOffset goes up 50 for each placed block: 150 here with three, 100 further down with
        // two.
        Assert.Equal(150, CodeBoxManager.instance.nextYOffset);
        Assert.Equal(3, CodeBoxManager.instance.basicTowerCodeBlocks.Count);
        // A placed block that is clicked, not dragged, keeps its row.
        play.Do(Play.AtPoint("click", 100, Play.Row(0)));
        Assert.Equal(new[] { "CodeBlockMagic(Clone)", "CodeBlockArrow(Clone)", "CodeBlockArrow(Clone)" }, Program());

        // The top block moved below the last one lands on the last row.
        play.Drag(100, Play.Row(0), 300, 300);
        Assert.Equal(new[] { "CodeBlockArrow(Clone)", "CodeBlockMagic(Clone)", "CodeBlockArrow(Clone)" }, Program());

        // Over the toolbar a block is deleted; a toolbar block released there leaves nothing.
        play.Drag(100, Play.Row(1), 1100, 600);
        play.Do(Play.AtPoint("click", 1130, Play.ArrowY));
        Assert.Equal(new[] { "CodeBlockArrow(Clone)", "CodeBlockArrow(Clone)" }, Program());
        // The smallest y of the blocks off the toolbar is Row(1), so the two blocks left fill rows
        // 0 and 1, with no gap where the deleted block was.
        Assert.Equal(Play.Row(1), Play.All<CodeBlock>().Where(block => !block.IsOverToolbar()).Min(block => block.transform.position.y));
        Assert.Equal(100, CodeBoxManager.instance.nextYOffset);

        // A deleted "if" block frees its actions.
        play.Drag(Play.IfX, Play.IfY, 300, 300);
        play.Drag(1130, Play.MagicY, 100, Play.Row(2));
        play.Drag(20, Play.Row(2), 1100, 600);
        Assert.Contains("CodeBlockMagic(Clone)", Program());
        Assert.DoesNotContain("CodeBlockIf(Clone)", Program());
    }

    [Fact]
    public void EmptyProgramHintIsShownOnce()
    {
        Play play = new Play().ToCodeScreen();
        play.Do(Play.Start);
        Assert.Contains("Try dragging some code blocks", play.Show());
        play.Do(Play.Start);
        Assert.Contains("scene CodeSnapGrid", play.Show());
        Assert.DoesNotContain("MessageBox", play.Show());
        // The hint is not shown twice, so this third press reaches the map with no blocks at all,
        // and the tower gets attack NONE.
        play.Do(Play.Start);
        Assert.Contains("scene Map", play.Show());
        Assert.Equal(AttackType.NONE, Assert.Single(Play.Game.towerBehaviors).staticAttackType);
    }

    [Fact]
    public void IfBlockWithoutAnActionIsRefusedUntilItHasOne()
    {
        Play play = new Play().ToCodeScreen(2);
        play.Drag(Play.IfX, Play.IfY, 300, 300);
        Assert.Contains("Analytics: start_button_failed", play.Do(Play.Start));
        Assert.Contains("Try putting an action block under the 'if' block", play.Show());
        play.Do(Play.Dismiss);
        // An arrow dropped under the first if at Row(0) gives it its action.
        play.Drag(1130, Play.ArrowY, 100, Play.Row(0));
        // An action moved from one "if" block to another leaves the first without one.
        play.Drag(Play.IfX, Play.IfY, 300, 300);
        play.Drag(150, Play.Row(1), 100, Play.Row(2));
        Assert.Contains("Analytics: start_button_failed", play.Do(Play.Start));
        play.Do(Play.Dismiss);
        // The first if gets a new action at Row(0), so no if is left without one and Start now
        // reaches the map.
        play.Drag(1130, Play.MagicY, 100, Play.Row(0));
        play.Do(Play.Start);
        Assert.Contains("scene Map", play.Show());
    }

    [Fact]
    public void PublicCallsComputeAsTheirCodeSays()
    {
        Play play = new Play().ToCodeScreen();
        play.Drag(1130, Play.ArrowY, 300, 300);
        play.Drag(1130, Play.MagicY, 300, 300);
        Assert.Equal(new[] { "CodeBlockMagic(Clone)", "CodeBlockArrow(Clone)" }, Program());

        CodeBoxManager manager = CodeBoxManager.instance;
        // The name has no (Clone), so this finds the toolbar's arrow block, not a placed copy.
        GameObject block = GameObject.Find("CodeBlockArrow");
        // Clamped points sit 100 in from each side in x and 25 in y: 1280 - 100 = 1180 and 720 -
        // 25 = 695.
        Assert.Equal("(100.00, 25.00, 0.00)", manager.KeepInBounds(block, new Vector3(20, -5, 0)).ToString());
        Assert.Equal("(1180.00, 695.00, 0.00)", manager.KeepInBounds(block, new Vector3(1270, 719, 0)).ToString());

        // The stub Renderer's bounds is a plain field, so it is set by hand here for UpperLeft and
        // GetOffset to read.
        block.AddComponent<Renderer>().bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(5, 4, 1));
        Assert.Equal("(1132.50, 552.00, 1.00)", manager.UpperLeft(block).ToString());
        Assert.Equal("(0.50, 0.00, 0.00)", manager.GetOffset(block).ToString());

        // After init, the next block row starts at the world's height, 720.
        manager.init();
        Assert.Equal("(1280.00, 720.00)", manager.worldDimensions.ToString());
        Assert.Equal(720, manager.nextCodeBlockY);
    }
}

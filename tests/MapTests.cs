/*
 * Towers on the map firing with the attack that the player's program picks.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Drives a level-2 game from the coding screen onto the map, then checks which enemy each tower
/// targets and which attack it fires. It reads both the host's "show" dump and the live Bullet
/// objects. ToMap builds one program and presses Start. That program is an if block, a magic block
/// dropped into its first row, and an arrow block released at the same point as the if block. The
/// tests then advance time with "wait" commands and compare tower state and bullet lists.
/// </summary>
public class MapTests
{
    private static string Bullets()
    {
        // Sorting makes the result independent of the order FindObjectsOfType returns, so one
        // magic and one arrow bullet always give "ARROW MAGIC", and no bullets give "".
        return string.Join(" ", Play.All<Bullet>().Select(b => b.attackType).OrderBy(t => t));
    }

    /// <summary>
    /// To the map with "if enemy is soldier: magic" and a plain arrow block.
    /// </summary>
    private static Play ToMap()
    {
        // Level 2 is used because only levels 2 and up put the if block on the toolbar.
        Play play = new Play().ToCodeScreen(2);
        play.Drag(Play.IfX, Play.IfY, 300, 300);
        // Row(0) is 695, the centre of the first placed row.
        play.Drag(1130, Play.MagicY, 100, Play.Row(0));
        play.Drag(1130, Play.ArrowY, 300, 300);
        play.Do(Play.Start);
        return play;
    }

    [Fact]
    public void EachTowerFiresTheAttackItsProgramPicksForItsNearestEnemy()
    {
        Play play = ToMap();
        play.Do("wait 0.1");
        string map = play.Show();
        // The program's condition holds for TowerOne's soldier, so it fires MAGIC. TowerTwo's
        // wizard fails it, so TowerTwo falls through to ARROW.
        Assert.Contains("TowerOne at (-4.00, 0.00, 0.00) BasicTower{target=Soldier, currentAttackType=MAGIC", map);
        Assert.Contains("TowerTwo at (4.00, 0.00, 0.00) BasicTower{target=Wizard, currentAttackType=ARROW", map);
        Assert.Contains("Bullet(Clone) at", map);
        Assert.Equal("ARROW MAGIC", Bullets());
        // Every bullet's x stays between 2 and 4 in size, so after 0.1 s each is no farther out
        // than its tower at ±4.
        Assert.All(Play.All<Bullet>(), b => Assert.InRange(System.Math.Abs(b.transform.position.x), 2f, 4f));

        // Each bullet is gone on reaching its target; the next pair follows at the fire rate.
        play.Do("wait 0.5");
        Assert.Equal("", Bullets());
        play.Do("wait 0.5");
        Assert.Equal("ARROW MAGIC", Bullets());
    }

    [Fact]
    public void TowerTargetsOnlyTheNearestEnemyWithinRangeEdgeIncluded()
    {
        Play play = ToMap();
        // The Wizard at (0, -20) is farther away than the new Soldier at (1, 0).
        play.Do("place Wizard 0 -20", "place Soldier 1 0", "wait 0.3");
        Assert.Contains("TowerOne at (-4.00, 0.00, 0.00) BasicTower{target=Soldier, currentAttackType=MAGIC", play.Show());
        // Both bullets are MAGIC, so TowerTwo has also switched to a soldier target.
        Assert.Equal("MAGIC MAGIC", Bullets());

        play.Do("place Soldier 0 5", "wait 1.5");
        string map = play.Show();
        Assert.Contains("TowerOne at (-4.00, 0.00, 0.00) BasicTower{target=None", map);
        Assert.Contains("TowerTwo at (4.00, 0.00, 0.00) BasicTower{target=None", map);
        Assert.Equal("", Bullets());
    }

    [Fact]
    public void TowerWithNoAttackFiresNothing()
    {
        Play play = new Play().ToCodeScreen();
        play.Do(Play.Start, Play.Dismiss, Play.Start, "wait 0.1");
        // With no blocks placed, the tower still finds a target but its attack stays NONE.
        Assert.Contains("BasicTower{target=Soldier, currentAttackType=NONE", play.Show());
        Assert.Equal("", Bullets());
    }
}

/*
 * Drives the adventure scene with text commands through Play and checks both the described screen
 * and live scene objects. A map click flies the ship marker into a battle, and ten clicks destroy
 * an enemy. Its drops are collected by clicking them, and clearing both enemies leads on to the
 * planet view. StartBattle gives every battle test the same start, and Click turns an object's
 * world position into a click command so drops can be hit wherever they land.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The adventure scene, driven by clicks.
/// </summary>
public class AdventureTests
{
    private const string Enemy = "click 580 240";
    private const string SecondEnemy = "click 580 420";

    private static string StartBattle()
    {
        Play.Scene("adventure");
        // The centre click flies the ship. The 1.6 s wait covers the flight and the switch to
        // battle; the first test still sees the flight at 1.4 s.
        return Play.Do("click 400 300", "wait 1.6");
    }

    private static string Click(Transform target)
    {
        var screen = MainCamera.mainCamera.WorldToScreenPoint(target.position);
        // Invariant culture keeps a dot as the decimal separator, so the command reads the same
        // under any locale.
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "click {0} {1}", screen.x, screen.y);
    }

    private static void Repeat(string command, int times)
    {
        for (var i = 0; i < times; i++)
        {
            Play.Do(command);
        }
    }

    [Fact]
    public void ClickingAPointMovesTheMarkerHidesTheUIAndStartsTheBattle()
    {
        var screen = Play.Scene("adventure");
        Assert.Contains("state: AdventureState, layer: MapUI", screen);
        var points = Regex.Matches(screen, "clickable ExplorePoint").Count;
        Assert.InRange(points, 3, 5);
        // There is one orbit line fewer than there are points.
        Assert.Equal(points - 1, Regex.Matches(screen, "orbit line of ExplorePoint").Count);

        Assert.Contains("state: ShipFlyState, layer: -", Play.Do("click 400 300", "wait 1.4"));
        Assert.Equal(Vector3.zero, Object.FindObjectOfType<ShipMarkerController>(true).transform.position);
        screen = Play.Do("wait 0.2");
        Assert.Contains("state: BattleState, layer: BattleUI", screen);
        Assert.Contains("clickable hero(Clone) at world (-3, 1, 0)", screen);
        Assert.Contains("clickable small(Clone) at world (3, -1, 0)", screen);
        Assert.Contains("clickable medium(Clone) at world (3, 2, 0)", screen);
        Assert.DoesNotContain("button Next", screen);
    }

    [Fact]
    public void ClicksHitAndDestroyEnemiesDropAndCollectResourcesThenShowNext()
    {
        StartBattle();
        Assert.Contains("text TextEffect(Clone): \"-1\" (red)", Play.Do(Enemy));
        Repeat(Enemy, 8);
        var piece = Object.FindObjectsOfType<DestructionEffectController>().First(item => item.transform.position.x > 0);
        var before = piece.transform.position;
        // The first click shows -1 and the tenth destroys the enemy, so each click takes one
        // point.
        Assert.Contains("text TextEffect(Clone): \"Destroy!\" (red)", Play.Do(Enemy));
        var screen = Play.Do("wait 0.5");
        Assert.NotEqual(before, piece.transform.position);
        Assert.Equal(5, Regex.Matches(screen, "clickable (money|crystal|material)").Count);
        Assert.DoesNotContain("button Next", screen);

        var drop = Object.FindObjectOfType<ResourceController>();
        Play.Do(Click(drop.transform), "wait 0.6");
        // Unity's overloaded equality reads a destroyed object as null, which is how collection
        // shows.
        Assert.True(drop == null);

        Repeat(SecondEnemy, 10);
        Assert.Contains("button Next", Play.Do("wait 0.1"));
    }

    [Fact]
    public void ADropIsCollectedOnlyWhileFloating()
    {
        StartBattle();
        Repeat(Enemy, 10);
        var drops = Object.FindObjectsOfType<ResourceController>();
        // Clicked with no wait after the kill, the drop is not collected; the same click after the
        // 0.6 s wait collects it.
        Play.Do(Click(drops[0].transform), "wait 0.6");
        Assert.All(drops, drop => Assert.True(drop != null));

        Play.Do(Click(drops[0].transform), "wait 0.6");
        Assert.True(drops[0] == null);
    }

    [Fact]
    public void NextOpensThePlanetThatADragTurnsAndTheMapButtonReturns()
    {
        StartBattle();
        Repeat(Enemy, 10);
        Repeat(SecondEnemy, 10);
        var screen = Play.Do("press Next");
        Assert.Contains("state: PlanetState, layer: PlanetUI", screen);
        Assert.Contains("model Planet at world (0, 0, 0), screen (400, 300) turned (0, 0, 0, 1)", screen);
        Assert.Contains("button Map", screen);

        screen = Play.Do("drag 300 300 400 300");
        Assert.Contains("model Planet", screen);
        Assert.DoesNotContain("turned (0, 0, 0, 1)", screen);

        screen = Play.Do("press Map");
        Assert.Contains("state: AdventureState, layer: MapUI", screen);
        Assert.Contains("clickable ExplorePoint(Clone) at world (0, 0, 0)", screen);
    }
}

/*
 * Plays the map scene with key commands through Play and reads the player's state from
 * PlayerData.Instance. It covers the start quest, selector moves, quests on cells, jumps, dialog
 * answers and the save. StartMap loads with a fresh save and presses Space past the start quest,
 * leaving the selector on the ship's cell, 05:05. Item reads one value of the player's container.
 */
using System.IO;
using map;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The map scene, driven by keys.
/// </summary>
public class MapTests
{
    private static string StartMap()
    {
        Play.Scene("map");
        return Play.Do("key Space");
    }

    private static int Item(string name)
    {
        return PlayerData.Instance.Container[name];
    }

    [Fact]
    public void StartLaysOutTheMapAndOpensTheStartQuestOncePerSave()
    {
        var screen = Play.Scene("map");
        Assert.Contains("state: DialogState", screen);
        Assert.Contains("Captain, the ship is ready. Fuel: 2.", screen);

        screen = Play.Do("key Space");
        Assert.Contains("state: PixelMapState", screen);
        Assert.Contains("text Coord: \"05:05\"", screen);
        // Both placements fit world = 8 × cell − 36 on each axis: cell 5 gives 4, and the point at
        // (8, 7) gives (28, 20).
        Assert.Contains("sprite ship at world (4, 4, 0)", screen);
        Assert.Contains("sprite selector at world (4, 4, 0)", screen);
        Assert.Contains("sprite star_0 at world (4, 4, 0)", screen);
        Assert.Contains("sprite star_1 at world (28, 20, 0)", screen);
        Assert.Contains("sprite star_3 at world (20, -20, 0)", screen);

        Assert.Contains("state: PixelMapState", Play.Scene("map", keepSave: true));
    }

    [Fact]
    public void SelectorMovesACellRepeatsWhileHeldAndStaysInTheWindow()
    {
        StartMap();
        Assert.Contains("text Coord: \"05:06\"", Play.Do("key W"));
        var screen = Play.Do("key LeftArrow");
        Assert.Contains("text Coord: \"04:06\"", screen);
        Assert.Contains("text Status: \"Твой корабль\"", screen);
        screen = Play.Do("key S", "key RightArrow");
        Assert.Contains("text Status: \"Terra\"", screen);
        // Holding D for half a second moves four cells by repeat, from 05 to 09.
        Assert.Contains("text Coord: \"09:05\"", Play.Do("hold D 0.5"));

        // Holds long enough to reach the edges show the window: x runs from -5 to 14 and y from -3
        // to 13.
        Assert.Contains("text Coord: \"14:-03\"", Play.Do("hold D 3", "hold DownArrow 3"));
        Assert.Contains("text Coord: \"-05:13\"", Play.Do("hold A 5", "hold UpArrow 5"));
    }

    [Fact]
    public void PlanetQuestOpensOnTheShipsCellWithThePointsParamsAndTexts()
    {
        StartMap();
        var screen = Play.Do("key Space");
        Assert.Contains("text Question: \"Welcome to Terra. Money: 10.\"", screen);
        Assert.Equal(5, Item("gift"));
    }

    [Fact]
    public void ShipQuestOpensOnTheCellUpLeftOfTheShip()
    {
        StartMap();
        Assert.Contains("text Question: \"Crew: 3. Fuel: 2. Money: 10.\"", Play.Do("key W", "key A", "key X"));
    }

    [Fact]
    public void FlightSpendsFuelJumpsAndOpensThePointsQuestOrTheFailQuest()
    {
        StartMap();
        // Five moves take the selector from 05:05 to 08:07, the map point whose params the logic
        // tests read.
        var screen = Play.Do("key D", "key D", "key D", "key W", "key W", "key Z");
        Assert.Contains("state: HyperJumpState", screen);
        // Fuel drops from 2 to 1, and the position changes as soon as the jump starts.
        Assert.Equal(1, Item("fuel"));
        Assert.Equal(new Coord(8, 7), PlayerData.Instance.Position);
        Assert.DoesNotContain("sprite star_field at world (0, 0, 0)", Play.Do("wait 0.5"));
        // The point's quest opens only once the jump has run about 1.1 s, and it sets gift to that
        // point's 20.
        Assert.Contains("text Question: \"Welcome to Mars. Money: 10.\"", Play.Do("wait 0.6"));
        Assert.Equal(20, Item("gift"));

        Play.Do("key S", "key Space", "key A", "hold S 0.6");
        Assert.Contains("text Status: \"Dead rock\"", Play.Do("key Space"));
        // Space on the Dead rock cell only shows its status; the ship stays at (8, 7).
        Assert.Equal(new Coord(8, 7), PlayerData.Instance.Position);

        Assert.Contains("text Question: \"Welcome to Venus. Money: 10.\"", Play.Do("hold A 0.6", "key W", "key Space", "wait 1.1"));
        Assert.Equal(0, Item("fuel"));
        screen = Play.Do("key S", "key Space", "key D", "key D", "key D", "key W", "key W", "key Space");
        Assert.Contains("text Question: \"The fuel is gone. The ship drifts.\"", screen);
        // With fuel at 0 the flight opens the fail quest instead, and the position reads (5, 5).
        Assert.Equal(new Coord(5, 5), PlayerData.Instance.Position);
    }

    [Fact]
    public void DialogFillsTagsListsAnswersByConditionsAndRunsActions()
    {
        StartMap();
        var screen = Play.Do("key Space");
        Assert.Contains("text Answer 0: \"Take a gift\" (white)", screen);
        Assert.Contains("text Answer 1: \"Leave\" (gray)", screen);
        screen = Play.Do("key S");
        Assert.Contains("text Answer 0: \"Take a gift\" (gray)", screen);
        Assert.Contains("text Answer 1: \"Leave\" (white)", screen);

        screen = Play.Do("key UpArrow", "key RightArrow");
        Assert.Contains("text Question: \"Welcome to Terra. Money: 15.\"", screen);
        // Taking the gift raises money from 10 to 15, and its answer is no longer listed.
        Assert.Contains("text Answer 0: \"Leave\"", screen);
        Assert.Contains("state: PixelMapState", Play.Do("key Z"));

        screen = Play.Do("key W", "key A", "key Space", "key D", "key DownArrow");
        Assert.Contains("text Question: \"Crew: 3. Fuel: 3. Money: 10.\"", screen);
        screen = Play.Do("key UpArrow", "key D", "key D");
        Assert.Contains("text Question: \"Crew: 3. Fuel: 5. Money: 0.\"", screen);
        Assert.Contains("text Answer 0: \"Leave\" (white)", screen);
        // With money at 0, the answers whose conditions fail are left out, leaving only Leave.
        Assert.DoesNotContain("Answer 1", screen);

        Host.AddResource("Configs/dead_end", new TextAsset("{'start_id': 'start', 'end_id': 'end', 'nodes': {'start': {'text': 'Stuck', 'answers': [{'text': 'Go', 'next': 'end', 'conditions': 'money > 99'}]}}}".Replace('\'', '"')));
        PlayerData.Instance.StartQuest("dead_end");
        Play.Do("key S");
        // A single frame with Space down, while the only answer is unavailable, leaves the dialog
        // on Stuck.
        Host.SetInput(Input.mousePosition, keysDown: new[] { KeyCode.Space });
        Host.RunFrame();
        Assert.Contains("text Question: \"Stuck\"", Program.Describe());
    }

    [Fact]
    public void MapSavesOnShowAndChoiceResetsOnF2AndQuitsOnEscape()
    {
        StartMap();
        Play.Do("key D", "key D", "key D", "key W", "key W", "key Space");
        var save = JObject.Parse(File.ReadAllText(Play.SavePath));
        // The save is written when the point's quest is shown, so x = 8 is already on disk.
        Assert.Equal(8, (int)save["pos"]["x"]);
        Play.Do("wait 1.1", "key S", "key Space");

        Assert.Contains("text Coord: \"08:07\"", Play.Scene("map", keepSave: true));
        Assert.Equal(1, Item("fuel"));

        Assert.Contains("state: DialogState", Play.Do("key F2", "wait 0.1"));
        Assert.Equal(new Coord(5, 5), PlayerData.Instance.Position);
        Assert.Equal(2, Item("fuel"));
        PlayerData.Instance.Container["fuel"] = 9;
        // A second F2 brings back the map with fuel at 2, dropping the 9 set directly.
        Assert.Contains("state: PixelMapState", Play.Do("key F2"));
        Assert.Equal(2, Item("fuel"));

        Assert.False(Host.QuitRequested);
        Play.Do("key Escape");
        Assert.True(Host.QuitRequested);

        File.WriteAllText(Play.SavePath, "{\"pos\": {\"x\": 8,");
        // A truncated save counts as none, so the start quest opens again.
        Assert.Contains("text Question: \"Captain, the ship is ready. Fuel: 2.\"", Play.Scene("map", keepSave: true));
    }
}

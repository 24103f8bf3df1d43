/*
 * Tests the dialog library without a scene. Dialogs and the star map are saved and read back,
 * conditions and actions are parsed from compact strings and run on a Container, and
 * DialogProcessor is walked node by node. Items gives the container the a = 3 and b = 5 that every
 * worked value starts from. Parse swaps single quotes for double so dialog JSON can be written
 * inline.
 */
using System.IO;
using Logic;
using map;
using Newtonsoft.Json;
using Xunit;

/// <summary>
/// The dialog library as a caller uses it, and the rules the dialogs rest on.
/// </summary>
public class LogicTests
{
    private static Container Items()
    {
        var container = new Container();
        container.SetItems(new System.Collections.Generic.Dictionary<string, int> { { "a", 3 }, { "b", 5 } });
        return container;
    }

    private static Dialog Parse(string json)
    {
        return JsonConvert.DeserializeObject<Dialog>(json.Replace('\'', '"'));
    }

    [Fact]
    public void DialogsAndMapsSaveAndLoadWithCompactActionsAndConditions()
    {
        var path = Path.Combine(Path.GetTempPath(), "space-game-tests-dialog.json");
        Dialog.LoadFromResources("Configs/ship").Save(path);
        var text = File.ReadAllText(path);
        // Action and condition lists are saved as one compact string, with entries split by
        // semicolons.
        Assert.Contains("\"actions\": \"money -= 5;fuel += 1\"", text);
        Assert.Contains("\"conditions\": \"money >= 5\"", text);

        var container = new Container();
        container["money"] = 5;
        var processor = new DialogProcessor(Dialog.Load(path), container);
        processor.SelectAnswer(processor.CurrentNode.answers[0]);
        // The first answer spends the 5 money and raises fuel, absent before, to 1.
        Assert.Equal(0, container["money"]);
        Assert.Equal(1, container["fuel"]);
        Assert.Null(Dialog.Load(path + ".missing"));

        StarMap.LoadFromResources().Save(path);
        var map = JsonConvert.DeserializeObject<StarMap>(File.ReadAllText(path));
        Assert.Equal("ship", map.shipQuestId);
        Assert.Equal(new Coord(8, 7), map.points[1].position);
        Assert.Equal(20, map.points[1].startParams["gift"]);
        Assert.Equal("Mars", map.points[1].textVariables["planet"]);
    }

    [Fact]
    public void DummyDialogWalksThroughAProcessorIntoAContainer()
    {
        var container = new Container();
        var processor = new DialogProcessor(Dialog.CreateDummy(), container);
        Assert.Equal(5, container["dummy"]);
        processor.SelectAnswer(processor.CurrentNode.answers[0]);
        Assert.Equal("I m fine", processor.CurrentNode.text);
        processor.SelectAnswer(processor.CurrentNode.answers[1]);
        Assert.True(processor.IsDialogEnded());
    }

    /// <summary>
    /// Starting from a = 3 and b = 5: a single = also tests equality, &lt;&gt; tests inequality, a
    /// number may stand on the left, and have holds only for a present item. Haven is an item name,
    /// absent and read as 0, so haven &lt; 4 holds.
    /// </summary>
    [Theory]
    [InlineData("a == 3", true)]
    [InlineData("a = 4", false)]
    [InlineData("a != 3", false)]
    [InlineData("a <> 4", true)]
    [InlineData("a > b", false)]
    [InlineData("b >= 5", true)]
    [InlineData("2 < a", true)]
    [InlineData("a <= 2", false)]
    [InlineData("have a", true)]
    [InlineData("have c", false)]
    [InlineData("haven < 4", true)]
    [InlineData("have bhave", false)]
    public void ConditionsParseEachOperatorWithNumbersOrItems(string text, bool expected)
    {
        var condition = Condition.ParseFromCompactString(text);
        Assert.Equal(expected, condition.IsValid(Items()));
        // Printing, parsing and printing again gives the same string.
        Assert.Equal(condition.ToCompactString(), Condition.ParseFromCompactString(condition.ToCompactString()).ToCompactString());
    }

    /// <summary>
    /// Starting from a = 3 and b = 5: a -= b gives -2, a *= b gives 15, and a /= 2 gives 1 since
    /// division is on integers.
    /// </summary>
    [Theory]
    [InlineData("a = 7", 7)]
    [InlineData("a += 2", 5)]
    [InlineData("a -= b", -2)]
    [InlineData("a ++", 4)]
    [InlineData("a --", 2)]
    [InlineData("a *= b", 15)]
    [InlineData("a /= 2", 1)]
    public void ActionsParseEachOperatorWithNumbersOrItems(string text, int expected)
    {
        var container = Items();
        Action.ParseFromCompactString(text).Process(container);
        Assert.Equal(expected, container["a"]);
    }

    [Fact]
    public void ListsConvertToAndFromTheirCompactString()
    {
        var answer = JsonConvert.DeserializeObject<Answer>("{'actions': 'a = 1;;b += a;', 'conditions': 'a > 0; have b'}".Replace('\'', '"'));
        Assert.Equal(2, answer.actions.Count);
        Assert.Equal(2, answer.conditions.Count);
        var json = JsonConvert.SerializeObject(answer);
        // The empty entry and the trailing semicolon are dropped, and entries are written back
        // with a bare semicolon between them.
        Assert.Contains("\"actions\":\"a = 1;b += a\"", json);
        Assert.Contains("\"conditions\":\"a > 0;have b\"", json);

        var empty = JsonConvert.DeserializeObject<Answer>("{'actions': '', 'conditions': ''}".Replace('\'', '"'));
        Assert.Null(empty.actions);
        Assert.Null(empty.conditions);
    }

    [Fact]
    public void ProcessorRunsStartActionsAnswerBeforeNodeActionsAutoNodesAndStopsAtTheEnd()
    {
        var dialog = Parse(@"{'start_id': 'first', 'end_id': 'done', 'nodes': {
            'first': {'actions': 'x = 1', 'answers': [{'next': 'second', 'actions': 'x *= 10'}]},
            'second': {'actions': 'y = x', 'auto': true, 'answers': [{'next': 'third', 'conditions': 'x > 100'}, {'next': 'fourth'}]},
            'fourth': {'answers': [{'next': 'done', 'actions': 'z = 1'}]},
            'done': {'actions': 'z = 2', 'answers': []}}}");
        var container = new Container();
        var processor = new DialogProcessor(dialog, container);
        Assert.Equal(1, container["x"]);

        processor.SelectAnswer(processor.CurrentNode.answers[0]);
        // The answer makes x 10 before the next node's action copies it to y, so answer actions
        // come first. The auto node then takes its first available answer; x > 100 fails, so it
        // lands on fourth.
        Assert.Equal(10, container["y"]);
        Assert.Equal("fourth", processor.CurrentNodeId);
        Assert.False(processor.IsDialogEnded());

        processor.SelectAnswer(processor.CurrentNode.answers[0]);
        Assert.True(processor.IsDialogEnded());
        // Reaching end_id stops without running the end node's actions, so z keeps the answer's 1
        // rather than 2.
        Assert.Equal(1, container["z"]);
    }

    [Fact]
    public void ShowedAnswersGetTheirOwnKeyAndASetActionOnce()
    {
        var dialog = Parse("{'nodes': {'start': {'answers': [{'next': 'end'}, {'next': 'start', 'conditions': 'showed == 0'}]}}}");
        dialog.PatchShowingCheck("u7");
        // A second patch adds no second set action. The placeholder showed becomes a key made of
        // the prefix, the node id and the answer index.
        dialog.PatchShowingCheck("u7");
        var answer = dialog.GetNode("start").answers[1];
        Assert.Equal("u7_start_1 == 0", answer.conditions.SerializeCompact());
        Assert.Equal("u7_start_1 = 1", answer.actions.SerializeCompact());

        var container = new Container();
        var processor = new DialogProcessor(dialog, container);
        Assert.Equal(2, processor.CurrentNode.GetAvailableAnswers(container).Count);
        processor.SelectAnswer(answer);
        // Choosing the answer sets its key to 1, which fails its == 0 condition, so one answer is
        // left on the node it loops back to.
        Assert.Single(processor.CurrentNode.GetAvailableAnswers(container));
    }

    [Fact]
    public void ContainerDrawsRandomAndSetsItemsOverOldOnes()
    {
        var container = Items();
        container["random"] = 500;
        // The 500 written to random is not what reads back; reads give 0 to 99.
        Assert.InRange(container["random"], 0, 99);
        Assert.Equal(0, container[string.Empty]);

        container.SetItems(null);
        container.SetItems(new System.Collections.Generic.Dictionary<string, int> { { "a", 9 } });
        Assert.Equal(9, container["a"]);
        // SetItems(null) changes nothing, and a new dictionary overwrites a while b stays.
        Assert.Equal(5, container["b"]);
    }
}

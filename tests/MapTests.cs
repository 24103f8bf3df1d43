using Xunit;

public class MapTests
{
    [Fact]
    public void StartLaysOutTheMapAndOpensTheStartQuestOncePerSave()
    {
        var screen = Play.Scene("map");
        Assert.Contains("state: DialogState", screen);
        Assert.Contains("Captain, the ship is ready. Fuel: 2.", screen);

        screen = Play.Do("key Space");
        Assert.Contains("state: PixelMapState", screen);
        Assert.Contains("text Coord: \"05:05\"", screen);
        Assert.Contains("sprite star_1 at world (28, 20, 0)", screen);

        Assert.Contains("state: PixelMapState", Play.Scene("map", keepSave: true));
    }
}

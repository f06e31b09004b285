/*
 * Checks the shared text library: loading an XML document with a language root, reading texts by
 * group-dot-entry keys, replacing all texts on each load, and the game's own lookups, which read
 * entries of the game group. Dispose reloads the game's texts file after every test, and tests run
 * one at a time so no test sees another's texts.
 */
using System;
using System.IO;
using System.Text;
using GarvoMex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The library is one shared instance, so each test puts the game's texts back afterwards.
/// </summary>
public class GarvoMexTests : IDisposable
{
    /// <summary>
    /// Groups hold named entries. The XML comments between them and the characterset element must
    /// not turn into groups or texts.
    /// </summary>
    private const string Xml =
        "<language id=\"de\"><!-- texts --><characterset>äöü</characterset><!-- menu -->" +
        "<menu><!-- one --><start>Start</start><!-- two --><quit>Beenden</quit></menu>" +
        "<game><day>Tag</day></game></language>";

    [Fact]
    public void LoadsGroupsAndAnswersGroupDotEntryKeys()
    {
        ILocaManager loca = ILocaManager.Instance();
        Assert.True(loca.LoadFromText(Encoding.UTF8.GetBytes(Xml)));

        Assert.Equal("Start", loca["menu.start"]);
        Assert.Equal("Tag", loca["game.day"]);
        // Only the first two dot-separated parts are used, so a third part is ignored and the quit
        // text is found.
        Assert.Equal("Beenden", loca["menu.quit.extra"]);
        Assert.Null(loca["menu"]);
        Assert.Null(loca["menu.missing"]);
        Assert.Null(loca["other.start"]);
        // the characterset is text of its own, not a group
        Assert.Null(loca["characterset.a"]);
    }

    [Fact]
    public void ANewLoadReplacesTheOldTextsAndAWrongRootLoadsNothing()
    {
        ILocaManager loca = ILocaManager.Instance();
        loca.LoadFromText(Encoding.UTF8.GetBytes(Xml));

        Assert.True(loca.LoadFromText(Encoding.UTF8.GetBytes("<language id=\"en\"><menu><start>Play</start></menu></language>")));
        Assert.Equal("Play", loca["menu.start"]);
        Assert.Null(loca["game.day"]);

        // A root other than language makes the load fail, and it also leaves no texts from the
        // earlier load.
        Assert.False(loca.LoadFromText(Encoding.UTF8.GetBytes("<texts><menu><start>x</start></menu></texts>")));
        Assert.Null(loca["menu.start"]);
    }

    [Fact]
    public void TheGameReadsItsTextsThroughTheLibrary()
    {
        Assert.Equal("Age", LocaManager.GetString("PROPS_AGE"));
        Assert.Equal("Age", ILocaManager.Instance()["game.PROPS_AGE"]);
        Assert.True(LocaManager.Exists("Q0_HINT"));
        Assert.False(LocaManager.Exists("NO_SUCH_TEXT"));
        // A missing id comes back as the id itself, which is how a screen would show a text the
        // file lacks.
        Assert.Equal("NO_SUCH_TEXT", LocaManager.GetString("NO_SUCH_TEXT"));
        Assert.Null(LocaManager.GetString(null));
    }

    public void Dispose()
    {
        ILocaManager.Instance().LoadFromText(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "texts.xml")));
    }
}

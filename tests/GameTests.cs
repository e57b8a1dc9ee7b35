/*
 * Each test rebuilds the scene, plays it through Program.Step and checks Program.Screen's lines or
 * the controller's fields. One typed line is two frames of 0.1 s, and a movement line moves the
 * player half a unit, so every walk is counted in lines. The scene, the input and the quit flag
 * are static, so every test begins by building the scene again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the game does, played through the example's scene, a typed line at a time.</summary>
public class GameTests {
    private const string Closed = "(the dialog box is closed)";

    /// <summary>
    /// Looked up on each use, so it always gives the controller of the current build.
    /// </summary>
    private static GameController Game { get { return GameObject.Find("CTRL_Game").GetComponent<GameController>(); } }
    private static string Box { get { return Program.Screen()[0]; } }

    /// <summary>Builds the scene and runs the start's first line.</summary>
    private static void Begin() {
        Scene.Build();
        // Main also runs "" first; its first frame calls Start on every behaviour.
        Program.Step("");
    }

    /// <summary>Begins and steps through the prologue and the intro.</summary>
    private static void Roam() {
        Begin();
        // Two prologue pages and the intro each take one "e".
        Play("e", "e", "e");
    }

    private static void Play(params string[] lines) {
        foreach(string line in lines) {
            Program.Step(line);
        }
    }

    [Fact]
    public void TheStoryStartsWithThePrologueOverTheImageThenTheIntroThenRoaming() {
        Begin();
        Assert.Equal("> Once there was a valley where nothing ever happened.\n— E or [SPACE] —", Box);
        Assert.Equal("[full-screen image: prologue]", Program.Screen()[1]);
        Play("e");
        Assert.StartsWith("> You grew tired of it", Box);
        Play("e");
        Assert.StartsWith("> You stand at the edge of the village.", Box);
        Assert.Equal("[no full-screen image]", Program.Screen()[1]);
        Assert.False(Game.allowPlayerMovement || Game.allowPlayerInteractions);
        Play("e");
        Assert.Equal(Closed, Box);
        Assert.True(Game.allowPlayerMovement && Game.allowPlayerInteractions);
    }

    [Fact]
    public void WasdMovesThePlayerOnlyWhileRoamingAndSlowerOnADiagonal() {
        Begin();
        // Before roaming is allowed, "d" leaves the player at (0, 0).
        Play("d");
        Assert.Equal("Player at (0, 0)", Program.Screen()[3]);
        Play("e", "e", "e", "d");
        // After the three "e" lines, one "d" line moves the player half a unit.
        Assert.Equal("Player at (0.5, 0)", Program.Screen()[3]);
        Play("sa");
        // From (0.5, 0) each axis changes by about 0.33, about 0.47 in all, less than the half
        // unit of a straight move.
        Assert.Equal("Player at (0.17, -0.33)", Program.Screen()[3]);
        // The expected order matches the player's new y of -0.33.
        Assert.Equal(10033, GameObject.Find("Player").GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void TheNameOfTheEntityInReachIsShown() {
        Roam();
        Assert.Equal("(nothing in range)", Program.Screen()[2]);
        // At (0, 0.5) the player is 0.7 from Scully at (0, 1.2); after "s" it is 1.2 away and out
        // of reach.
        Play("w");
        Assert.Equal("In range: Scully", Program.Screen()[2]);
        Play("s");
        Assert.Equal("(nothing in range)", Program.Screen()[2]);
    }

    [Fact]
    public void TalkingWaitsForAChoiceWhoseSceneAddsAnItemThenReturnsToRoaming() {
        Roam();
        // The second "e" does not pass the page: it waits for a number key.
        Play("w", "e", "e");
        Assert.Equal("> Scully: Off collecting nothing again? Take your pick.\n1. A polite nothing\n2. Directions to nowhere\n3. No, thanks", Box);
        Assert.False(Game.allowPlayerMovement);
        // "1" takes choiceScenes[0]; that scene's item is added to nothings.
        Play("1");
        Assert.StartsWith("> Scully hands you a polite nothing.", Box);
        Assert.Equal(new[] { "a polite nothing" }, Game.nothings);
        Play("e");
        Assert.Equal(Closed, Box);
        Assert.True(Game.allowPlayerMovement);
    }

    [Theory]
    [InlineData("2", "> Scully: Nowhere is past the rockslide.")]
    [InlineData("3", "> Scully: Suit yourself.")]
    public void EachNumberLeadsToItsOwnScene(string key, string scene) {
        Roam();
        Play("w", "e", key);
        Assert.StartsWith(scene, Box);
    }

    [Fact]
    public void ASignsTextFadesOutAfterItsSeconds() {
        Roam();
        // Three "a" lines reach (-1.5, 0), half a unit from the sign.
        Play("a", "a", "a", "e");
        Assert.Equal("> The sign says: BEWARE OF FALLING NOTHING.", Box);
        // Three more lines, 0.6 s, leave the text up; two more finish the one-second fade.
        Play("", "", "");
        Assert.StartsWith("> The sign says", Box);
        Play("", "");
        Assert.Equal(Closed, Box);
    }

    [Fact]
    public void PickingUpRemovesTheRockAndShowsItsPickUpTextElseItsExamineText() {
        Roam();
        // Ends at (1.5, -1), half a unit from the first rock at (2, -1).
        Play("s", "s", "d", "d", "d", "e");
        Assert.Equal(9, GameObject.FindGameObjectsWithTag("RockslideRock").Length);
        Assert.Equal("> You pick up a rock. Why not.", Box);
        Assert.Equal("(nothing in range)", Program.Screen()[2]);
        // Moves to (2.5, -1). The rock at x 2 is gone, so Find returns the rock at x 3, the one
        // now in reach; without its pick-up page it shows the examine page.
        Play("d", "d");
        GameObject.Find("Rock").GetComponent<EntityScript>().dialogPickUp = null;
        Play("e");
        Assert.Equal("> A rock from the rockslide.", Box);
    }

    [Fact]
    public void ClearingTheRockslideChangesTheHermitsConversationOnce() {
        Roam();
        EntityScript hermit = GameObject.Find("NPC_hermit").GetComponent<EntityScript>();
        DialogSceneObject second = hermit.dialogConversationB;
        // Six pickups, then six idle lines: the conversation has not changed yet.
        Play("s", "s", "d");
        for(int i = 0; i < 6; i++) {
            Play("d", "d", "e");
        }
        Play("", "", "", "", "", "");
        Assert.NotSame(second, hermit.dialogConversationA);
        // A seventh pickup and five idle lines swap in the second page.
        Play("d", "d", "e", "", "", "", "", "");
        Assert.Same(second, hermit.dialogConversationA);
        // With B cleared, A keeps the page it already has.
        hermit.dialogConversationB = null;
        Play("", "", "", "", "", "");
        Assert.Same(second, hermit.dialogConversationA);
    }

    [Fact]
    public void TheWayHomePlaysTheOutroListingTheNothingsThenTheEpilogueAndQuits() {
        Roam();
        // Takes Scully's item, picks up the rock at x 2 from (1.5, -1), walks back to (0, -2) and
        // reaches the way home.
        Play("w", "e", "1", "e", "s", "s", "s", "d", "d", "d", "e", "a", "a", "a", "s", "s", "e");
        Assert.Equal("> You walk home as the sun sets.\n— E or [SPACE] —", Box);
        Assert.False(Game.allowPlayerMovement);
        Play("e");
        // Two items lead to the middle branch.
        Assert.Equal("> You brought back a polite nothing and a few rocks. A modest haul of nothing.\n— E or [SPACE] —", Box);
        Assert.Equal("[full-screen image: sunset]", Program.Screen()[1]);
        Play("e");
        Assert.StartsWith("> And nothing was ever the same again.", Box);
        Assert.Equal("[full-screen image: epilogue]", Program.Screen()[1]);
        // The epilogue is showing, yet the quit comes only with the next "e".
        Assert.False(Application.quitCalled);
        Play("e");
        Assert.True(Application.quitCalled);
    }

    /// <summary>The way home is reached within the first second of roaming, before the slide check runs, unless waited for.</summary>
    [Theory]
    [InlineData(0, 0, null)]
    [InlineData(5, 0, "a whole bunch of rocks")]
    [InlineData(8, 0, "way too many rocks for any purpose")]
    [InlineData(7, 6, "an entire fricking rock slide (!)")]
    public void TheRocksMovedAddAnItemByHowMany(int moved, int linesWaited, string item) {
        Roam();
        foreach(GameObject rock in GameObject.FindGameObjectsWithTag("RockslideRock").Take(moved)) {
            // Destroy takes effect at the end of the next frame, so the rocks are gone once Play
            // runs.
            Object.Destroy(rock);
        }
        Play(Enumerable.Repeat("", linesWaited).ToArray());
        // Four "s" lines reach (0, -2), in reach of the way home; "e" starts the outro.
        Play("s", "s", "s", "s", "e");
        Assert.Equal(item == null ? new string[0] : new[] { item }, Game.nothings);
    }

    [Theory]
    [InlineData(0, "> You brought back nothing at all.")]
    [InlineData(3, "> You brought back a, b, and c. That is a great deal of nothing.")]
    public void TheOutroBranchesOnHowManyItemsWereCollected(int count, string text) {
        Roam();
        foreach(string item in new[] { "a", "b", "c" }.Take(count)) {
            // Items are added directly; no rock is moved.
            Game.addNothing(item);
        }
        Play("s", "s", "s", "s", "e", "e");
        Assert.StartsWith(text, Box);
    }

    [Fact]
    public void TheListOfNothingsReadsLikeASentenceWithoutRepeats() {
        Scene.Build();
        Assert.Equal("", Game.listNothings());
        Game.addNothing("a");
        Assert.Equal("a", Game.listNothings());
        Game.addNothing("b");
        // A repeated item is listed once; three or more items take commas and ", and".
        Game.addNothing("a");
        Assert.Equal("a and b", Game.listNothings());
        Game.addNothing("c");
        Game.addNothing("d");
        Assert.Equal("a, b, c, and d", Game.listNothings());
    }

    [Fact]
    public void PagesPlayTheirMusicOnceAndASoundForEachNewPage() {
        Roam();
        Play("w", "e");
        Assert.Equal("village theme", Game.musicPlayer.clip.name);
        Assert.True(Game.musicPlayer.isPlaying && Game.musicPlayer.loop);
        Assert.Equal("confirm", Game.sfxPlayer.clip.name);
        // Clearing the clip shows whether a later page plays a sound again; the volume checks
        // whether the music restarts.
        Game.sfxPlayer.clip = null;
        Game.musicPlayer.volume = 0;
        Play("e");
        Assert.Null(Game.sfxPlayer.clip);
        Play("2");
        Assert.Equal("confirm", Game.sfxPlayer.clip.name);
        Assert.Equal(0, Game.musicPlayer.volume);
        Play("e", "e", "1");
        Assert.Equal("chime", Game.sfxPlayer.clip.name);
    }

    [Fact]
    public void EachRockGetsOneOfItsSpritesAndNames() {
        Begin();
        foreach(GameObject rock in GameObject.FindGameObjectsWithTag("RockslideRock")) {
            EntityRandomizer look = rock.GetComponent<EntityRandomizer>();
            // Each rock's sprite and name must come from its own arrays.
            Assert.Contains(rock.GetComponent<SpriteRenderer>().sprite, look.sprites);
            Assert.Contains(rock.GetComponent<EntityScript>().niceName, look.names);
        }
    }

    [Fact]
    public void QuitEndsTheGameAtAnyTime() {
        Begin();
        // "q" maps to the Quit button, which the Step's second frame lets go.
        Play("q");
        Assert.True(Application.quitCalled);
    }
}

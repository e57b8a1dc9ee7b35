// The game's scene, built in code: the objects that Unity's scene would hold and what the editor
// would hand the scripts, with blank placeholder sprites and clips. The start and the tests load it.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene.Build is called by every test, so it must start from a clear engine and produce the same
/// objects each time.
/// </summary>
public static class Scene {
    /// <summary>Clears the engine's scene and builds the game's in it.</summary>
    public static void Build() {
        // Empties the object list, the pending destroys, the held buttons and the quit flag, so a
        // second Build does not keep the last game's objects or input.
        Engine.Clear();

        GameController game = new GameObject("CTRL_Game").AddComponent<GameController>();
        // Both sources sit on one object; only these fields tell the music player from the effects
        // player, because GetComponent<AudioSource> returns whichever was added first.
        game.musicPlayer = game.gameObject.AddComponent<AudioSource>();
        game.sfxPlayer = game.gameObject.AddComponent<AudioSource>();
        game.soundConfirm1 = new AudioClip { name = "confirm" };

        TextController tc = new GameObject("Canvas").AddComponent<TextController>();
        game.TextGameObject = tc.gameObject;
        // The Canvas ends up with three Text and three Image components, so GetComponent<Text> on
        // it returns textbox and GetComponent<Image> returns panelBackground; keep this order if
        // anything looks them up by type.
        tc.textbox = tc.gameObject.AddComponent<Text>();
        tc.choicesBox = tc.gameObject.AddComponent<Text>();
        tc.panelBackground = tc.gameObject.AddComponent<Image>();
        tc.imageFull = tc.gameObject.AddComponent<Image>();

        GameObject player = new GameObject("Player");
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerMovement>();
        // isMoving is set only on the player; the entities' FakeDepth keeps its default.
        player.AddComponent<FakeDepth>().isMoving = true;
        player.AddComponent<PlayerRange>();
        PlayerInteractions interactions = player.AddComponent<PlayerInteractions>();
        // The range label and its panel also live on the Canvas; Program.Screen reads them for the
        // "In range" line.
        interactions.text = tc.gameObject.AddComponent<Text>();
        interactions.panelImage = tc.gameObject.AddComponent<Image>();

        // The story.
        DialogSceneObject prologue = Page("Once there was a valley where nothing ever happened.",
            Page("You grew tired of it, and set out to collect some of that nothing."));
        // Only the first prologue page carries the image; the tests expect it on that page and
        // none by the intro.
        prologue.fullscreenImage = new Sprite { name = "prologue" };
        game.entryPrologue = prologue;
        game.entryIntro = Page("You stand at the edge of the village. Walk with W A S D; talk and look with E.");

        DialogSceneObject taken = Page("Scully hands you a polite nothing. It weighs nothing at all.");
        taken.addToInventoryOfNothing = "a polite nothing";
        taken.soundEffectClip = new AudioClip { name = "chime" };
        DialogSceneObject directions = Page("Scully: Nowhere is past the rockslide. The hermit knows the way.");
        directions.addToInventoryOfNothing = "directions to nowhere";
        DialogSceneObject scully = Page("Scully: Off collecting nothing again? Take your pick.");
        scully.choices = new[] { "A polite nothing", "Directions to nowhere", "No, thanks" };
        scully.choiceScenes = new[] { taken, directions, Page("Scully: Suit yourself.") };
        // Both pages share one clip object; the music test expects a volume set during Scully's
        // page to stay unchanged after choosing the directions page.
        scully.musicClip = directions.musicClip = new AudioClip { name = "village theme" };
        scully.musicLoops = directions.musicLoops = true;
        // At (0, 1.2), one "w" line from the start (0, 0) brings the player to 0.7 away, which the
        // tests treat as in reach.
        Entity("NPC_scully", "Scully", EntityScript.Type.NPC, 0, 1.2f).dialogConversationA = scully;

        EntityScript hermit = Entity("NPC_hermit", "Hermit", EntityScript.Type.NPC, 3, 1.2f);
        hermit.dialogConversationA = Page("Hermit: The rocks have buried my door. If only someone would move them.");
        hermit.dialogConversationB = Page("Hermit: You cleared my door! Have my gratitude; it is worth nothing.");
        // The tests expect this page to replace dialogConversationA once enough rocks are gone.
        hermit.dialogConversationB.addToInventoryOfNothing = "the hermit's gratitude";

        DialogSceneObject sign = Page("The sign says: BEWARE OF FALLING NOTHING.");
        // Each typed line is two frames of 0.1 s, so one second lasts five lines.
        sign.secondsUntilFadeOut = 1;
        Entity("Sign", "Sign", EntityScript.Type.Sign, -2, 0).dialogExamine = sign;

        // Ten rocks in a row, a step apart, so that one is in reach at a time.
        DialogSceneObject rockExamine = Page("A rock from the rockslide.");
        DialogSceneObject rockPickUp = Page("You pick up a rock. Why not.");
        rockExamine.secondsUntilFadeOut = rockPickUp.secondsUntilFadeOut = 1;
        Sprite[] rockSprites = { new Sprite { name = "rock a" }, new Sprite { name = "rock b" } };
        // Rocks sit at x = 2 through 11 on y = -1. Two half-unit "d" lines move the player from
        // one rock to the next.
        for(int i = 0; i < 10; i++) {
            EntityScript rock = Entity("Rock", "Rock", EntityScript.Type.PickUp, 2 + i, -1);
            // The tag is what FindGameObjectsWithTag counts; every rock has the same object name,
            // so GameObject.Find("Rock") returns the first one still in the scene.
            rock.gameObject.tag = "RockslideRock";
            rock.dialogExamine = rockExamine;
            rock.dialogPickUp = rockPickUp;
            EntityRandomizer look = rock.gameObject.AddComponent<EntityRandomizer>();
            look.sprites = rockSprites;
            look.names = new[] { "Pebble", "Stone", "Boulder" };
        }

        // The branch has no text and no choices. The tests expect it to pick a scene by the number
        // of items collected: 0 items give the first, 2 the second and 3 the third, with $NOTHINGS
        // read as that list.
        DialogSceneObject branch = Page("");
        branch.id = "outro_branch_1";
        branch.choiceScenes = new[] {
            Page("You brought back nothing at all. Not even nothing."),
            Page("You brought back $NOTHINGS. A modest haul of nothing."),
            Page("You brought back $NOTHINGS. That is a great deal of nothing.")
        };
        game.entryOutro = Page("You walk home as the sun sets.", branch);
        game.entryOutro.fullscreenImage = new Sprite { name = "sunset" };
        game.entryEpilogue = Page("And nothing was ever the same again. THE END");
        game.entryEpilogue.fullscreenImage = new Sprite { name = "epilogue" };
        // At (0, -3), four "s" lines from the start put the player 1 unit away, within reach.
        Entity("Way_home", "The way home", EntityScript.Type.Fixture, 0, -3).interactionTriggersEnding = true;
    }

    /// <summary>A page as the editor would save it: no choices and no item unless set.</summary>
    private static DialogSceneObject Page(string text, DialogSceneObject next = null) {
        // Page(a, Page(b)) gives a page whose next scene is b, as the prologue and the outro use.
        return new DialogSceneObject {
            paragraphText = text, nextScene = next, choices = new string[0],
            choiceScenes = new DialogSceneObject[0], addToInventoryOfNothing = ""
        };
    }

    /// <summary>
    /// Placed at z 0 with a circle of radius 0.3. The overlap query answers only circle colliders,
    /// so reach counts from the circle's edge.
    /// </summary>
    private static EntityScript Entity(string objectName, string niceName, EntityScript.Type type, float x, float y) {
        GameObject g = new GameObject(objectName);
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<CircleCollider2D>().radius = 0.3f;
        g.AddComponent<FakeDepth>();
        EntityScript entity = g.AddComponent<EntityScript>();
        entity.type = type;
        entity.niceName = niceName;
        return entity;
    }
}

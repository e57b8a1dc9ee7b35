// The start: does the host's part for the game's scene. Each typed line runs, and then the program
// prints what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
    private static readonly Dictionary<char, string> buttons = new Dictionary<char, string> {
        { 'e', "Interact1" }, { ' ', "Interact1" }, { '1', "Choice1" }, { '2', "Choice2" }, { '3', "Choice3" }, { 'q', "Quit" }
    };

    public static void Main() {
        Console.WriteLine("Type keys and Enter: w a s d move, e or space interacts, 1 2 3 choose, q quits.");
        Scene.Build();
        string[] shown = new string[4];
        for(string line = ""; line != null; line = Application.quitCalled ? null : Console.ReadLine()) {
            Step(line);
            string[] screen = Screen();
            for(int i = 0; i < screen.Length; i++) {
                if(screen[i] != shown[i]) {
                    Console.WriteLine(screen[i]);
                }
            }
            shown = screen;
        }
        if(Application.quitCalled) {
            Console.WriteLine("(the game quit)");
        }
    }

    /// <summary>
    /// One typed line: a frame with its keys held, then a frame with them let go, whose physics
    /// steps carry out the move that the first frame read and in which a let-go Quit counts.
    /// </summary>
    public static void Step(string keys) {
        keys = keys.ToLowerInvariant();
        Dictionary<string, float> axes = new Dictionary<string, float> {
            { "Horizontal", (keys.Contains('d') ? 1 : 0) - (keys.Contains('a') ? 1 : 0) },
            { "Vertical", (keys.Contains('w') ? 1 : 0) - (keys.Contains('s') ? 1 : 0) }
        };
        Engine.RunFrame(buttons.Where(b => keys.Contains(b.Key)).Select(b => b.Value).ToList(), axes);
        Engine.RunFrame(new string[0], new Dictionary<string, float>());
    }

    /// <summary>What the screen shows: the dialog box, the full-screen image, the name in range and the player.</summary>
    public static string[] Screen() {
        TextController tc = GameObject.Find("Canvas").GetComponent<TextController>();
        PlayerInteractions player = GameObject.Find("Player").GetComponent<PlayerInteractions>();
        string choices = tc.choicesBox.enabled && tc.choicesBox.canvasRenderer.GetAlpha() > 0 ? "\n" + tc.choicesBox.text.TrimEnd('\n') : "";
        return new[] {
            tc.textbox.canvasRenderer.GetAlpha() > 0 ? "> " + tc.textbox.text + choices : "(the dialog box is closed)",
            tc.imageFull.enabled ? "[full-screen image: " + tc.imageFull.sprite.name + "]" : "[no full-screen image]",
            player.panelImage.enabled ? "In range: " + player.text.text : "(nothing in range)",
            string.Format(CultureInfo.InvariantCulture, "Player at ({0:0.##;-0.##;0}, {1:0.##;-0.##;0})", player.transform.position.x, player.transform.position.y)
        };
    }
}

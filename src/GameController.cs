/*
 * Runs the game as a per-frame state machine. Each To-state spends one frame on setup, locking or
 * freeing player movement and interactions and starting an entry dialog, then moves to its waiting
 * state, which advances once the dialog chain runs out. The order is prologue, intro, roaming with
 * interaction dialogs, outro and epilogue, then the application quits. Dialogs go through the
 * TextController, which records collected items here, and the outro grades how many rockslide
 * rocks were removed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
    public GameState state; //the game state we're currently in.
    public GameObject TextGameObject;   //the parent canvas object containgin the UI (for access to the Text Controller)
    public DialogSceneObject entryPrologue;
    public DialogSceneObject entryIntro;
    public DialogSceneObject entryOutro;
    public DialogSceneObject entryEpilogue;
    public AudioSource musicPlayer;
    public AudioSource sfxPlayer;
    public AudioClip soundConfirm1;
    public bool allowPlayerMovement = true;
    public bool allowPlayerInteractions = true;
    /// <summary>
    /// Collected items, unique and kept in insertion order; listNothings joins them for the
    /// $NOTHINGS placeholder in dialog text.
    /// </summary>
    public List<string> nothings = new List<string>();

    private DialogSceneObject dialogSceneCurrent;
    private TextController tc;
    /// <summary>
    /// While countRocks is true, Roaming recounts the tagged rocks every countRocksCooldownInit
    /// seconds (1 by default) instead of every frame.
    /// </summary>
    private bool countRocks = true;
    private float countRocksCooldownInit = 1f;
    private int initialRockCount;
    private float countRocksCooldown;
    private bool helpedWithRockslide = false;
    private EntityScript npc_scully;
    private EntityScript npc_hermit;

    void Start() {
        // Both NPCs are found by object name; the hermit's conversation is swapped once the
        // rockslide is cleared.
        npc_scully = GameObject.Find("NPC_scully").GetComponent<EntityScript>();
        npc_hermit = GameObject.Find("NPC_hermit").GetComponent<EntityScript>();

        // The rock count at start is the baseline the outro uses to grade how many rocks were
        // removed.
        var rocks = GameObject.FindGameObjectsWithTag("RockslideRock");
        initialRockCount = rocks.Length;

        tc = TextGameObject.GetComponent<TextController>();
        state = GameState.ToPrologue;
        countRocksCooldown = countRocksCooldownInit;
    }

    void Update() {
        // Checked before the state switch, so quitting works in any state.
        if(Input.GetButtonUp("Quit")) {
            Application.Quit();
        }

        switch(state) {
            case GameState.ToPrologue:
                Debug.Log("To Prologue");
                allowPlayerMovement = false;
                allowPlayerInteractions = false;
                // A missing entry only logs, and the state stays unchanged, so this case runs and
                // logs again next frame.
                if(entryPrologue == null) {
                    Debug.LogError("entryPrologue was not defined. Make sure it's not empty in the editor!");
                }
                tc.doFullImage(true);
                dialogSceneCurrent = entryPrologue;
                if(dialogSceneCurrent != null) {
                    tc.doDialogScene(dialogSceneCurrent);
                    state = GameState.Prologue;
                }
                break;
            case GameState.Prologue:
                // Waiting states pass input to ChoicesCompleted and advance when the scene chain
                // ends in null.
                if(ChoicesCompleted()) {
                    state = GameState.ToIntro;
                }
                break;
            case GameState.ToIntro:
                tc.doFullImage(false);
                Debug.Log("To Intro");
                allowPlayerMovement = false;
                allowPlayerInteractions = false;
                if(entryIntro == null) {
                    Debug.LogError("entryIntro was not defined. Make sure it's not empty in the editor!");
                }
                dialogSceneCurrent = entryIntro;
                if(dialogSceneCurrent != null) {
                    tc.doDialogScene(dialogSceneCurrent);
                    state = GameState.Intro;
                }
                break;
            case GameState.Intro:
                if(ChoicesCompleted()) {
                    tc.clearBox();
                    state = GameState.ToRoaming;
                }
                break;
            // Reached from startDialog. This extra frame means the press that started the dialog
            // is no longer a button-down when ChoicesCompleted first reads input.
            case GameState.ToDialog:
                allowPlayerMovement = false;
                allowPlayerInteractions = false;
                state = GameState.Dialog;
                break;   
            case GameState.Dialog:
                if(ChoicesCompleted()) {
                    tc.clearBox();
                    state = GameState.ToRoaming;
                }
                break;
            case GameState.ToRoaming:
                Debug.Log("ToRoaming");
                allowPlayerMovement = true;
                allowPlayerInteractions = true;
                state = GameState.Roaming;
                break; 
            // Example: with 12 rocks at start, once a recount finds 3 or fewer, the player counts
            // as having helped, counting stops, and the hermit's conversation A becomes
            // conversation B for every later talk.
            case GameState.Roaming:
                if(countRocks) {
                    countRocksCooldown -= Time.deltaTime;
                    if(countRocksCooldown <= 0) {
                        countRocksCooldown = countRocksCooldownInit;
                        var rocks = GameObject.FindGameObjectsWithTag("RockslideRock");
                        if(rocks.Length <= 3) {
                            helpedWithRockslide = true;
                            countRocks = false;
                            npc_hermit.dialogConversationA = npc_hermit.dialogConversationB;
                        }
                    }
                }
                break;
            case GameState.ToOutro:
                Debug.Log("ToOutro");
                allowPlayerMovement = false;
                allowPlayerInteractions = false;
                if(entryOutro == null) {
                    Debug.LogError("entryOutro was not defined. Make sure it's not empty in the editor!");
                }

                // Removed equals initial minus found, and an unchanged count adds nothing. Helping
                // ranks above the fractions. Otherwise, 20 initial and 5 found removes 15, which
                // misses 80% (16) but reaches 50% (10) and adds a whole bunch of rocks; below 10%,
                // nothing is added.
                var foundRocks = GameObject.FindGameObjectsWithTag("RockslideRock");

                if(foundRocks.Length != initialRockCount) {
                    if(helpedWithRockslide) {
                        addNothing("an entire fricking rock slide (!)");
                    } else {
                        if((initialRockCount - foundRocks.Length) >= (initialRockCount * 0.8f)) {
                            addNothing("way too many rocks for any purpose");
                        } else if((initialRockCount - foundRocks.Length) >= (initialRockCount * 0.5f)) {
                            addNothing("a whole bunch of rocks");
                        } else if((initialRockCount - foundRocks.Length) >= (initialRockCount * 0.1f)) {
                            addNothing("a few rocks");
                        }
                    }
                }

                dialogSceneCurrent = entryOutro;
                if(dialogSceneCurrent != null) {
                    tc.doDialogScene(dialogSceneCurrent);
                    state = GameState.Outro;
                }
                break;
            case GameState.Outro:
                if(ChoicesCompleted()) {
                    state = GameState.ToEpilogue;
                }
                break;
            case GameState.ToEpilogue:
                Debug.Log("To Epilogue");
                allowPlayerMovement = false;
                allowPlayerInteractions = false;
                if(entryEpilogue == null) {
                    Debug.LogError("entryEpilogue was not defined. Make sure it's not empty in the editor!");
                }
                tc.doFullImage(true);
                dialogSceneCurrent = entryEpilogue;
                if(dialogSceneCurrent != null) {
                    tc.doDialogScene(dialogSceneCurrent);
                    state = GameState.Epilogue;
                }
                break;
            case GameState.Epilogue:
                if(ChoicesCompleted()) {
                    Application.Quit();
                }
                break;
        }        
    }

    /// <summary>
    /// Shows a scene without changing state, as used for non-conversation interactions;
    /// doDialogScene ignores a null scene.
    /// </summary>
    public void displayInteraction(DialogSceneObject dialog) {
        tc.doDialogScene(dialog);
    }

    /// <summary>
    /// Unlike displayInteraction, this moves to ToDialog, which locks movement and makes Dialog
    /// wait for the chain to end; a null scene changes nothing.
    /// </summary>
    public void startDialog(DialogSceneObject dialog) {
        dialogSceneCurrent = dialog;
        if(dialogSceneCurrent != null) {
            tc.doDialogScene(dialogSceneCurrent);
            state = GameState.ToDialog;
        } 
    }

    /// <summary>
    /// Interact1 passes choice 0, which doChoice ignores, so the scene moves on to its nextScene,
    /// or stays on itself when it has choices. On a scene with choices, Choice1 to Choice3 pick
    /// choiceScenes 0 to 2; otherwise they act like Interact1. Returns true once the resulting
    /// scene is null.
    /// </summary>
    private bool ChoicesCompleted() {
        if(Input.GetButtonDown("Interact1")) {
            tc.doChoice(0);
            dialogSceneCurrent = tc.getNextDialog();
            tc.doDialogScene(dialogSceneCurrent);
        }
        if(Input.GetButtonDown("Choice1")) {
            tc.doChoice(1);
            dialogSceneCurrent = tc.getNextDialog();
            tc.doDialogScene(dialogSceneCurrent);
        }
        if(Input.GetButtonDown("Choice2")) {
            tc.doChoice(2);
            dialogSceneCurrent = tc.getNextDialog();
            tc.doDialogScene(dialogSceneCurrent);
        }
        if(Input.GetButtonDown("Choice3")) {
            tc.doChoice(3);
            dialogSceneCurrent = tc.getNextDialog();
            tc.doDialogScene(dialogSceneCurrent);
        }
        if(dialogSceneCurrent == null) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Duplicates are ignored, so a revisited dialog or a repeated outro grade adds its item only
    /// once.
    /// </summary>
    public void addNothing(string stringToAdd) {
        if(!nothings.Contains(stringToAdd)) {
            Debug.Log(stringToAdd + " --- added");
            nothings.Add(stringToAdd);
        }
    }

    /// <summary>
    /// One item is returned as is, two are joined with and, and three or more become a, b, and c.
    /// An empty list falls to the default loop, which runs zero times and returns an empty string.
    /// </summary>
    public string listNothings() {
        string ret = "";
        string[] arr = nothings.ToArray();
        switch(arr.Length) {
            case 1:
                ret = arr[0];
                break;

            case 2:
                ret = arr[0] + " and " + arr[1];
                break;

            default:
                for(int i = 0; i < arr.Length; i++) {
                    if(i == 0) { 
                        ret = arr[i];
                    } else if(i != arr.Length - 1) {
                        ret += ", " + arr[i];
                    } else {
                        ret += ", and " + arr[i];
                    }
                }
                break;
        }
        return ret;
    }

    /// <summary>
    /// Each To-state lasts one frame of setup; the state after it waits for input or events.
    /// </summary>
    public enum GameState{
        ToPrologue, 
        Prologue, 
        ToIntro, 
        Intro, 
        ToRoaming, 
        Roaming, 
        ToDialog, 
        Dialog, 
        ToOutro, 
        Outro, 
        ToEpilogue, 
        Epilogue
    };
}

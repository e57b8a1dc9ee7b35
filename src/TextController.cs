using UnityEngine;
using UnityEngine.UI;

public class TextController : MonoBehaviour{
    public Text textbox; //the component which will be displaying the main text
    public Text choicesBox; //the component which will be displaying the choice letters/numbers (e.g. 1, 2, 3)
    public Image panelBackground;
    public Image imageFull;
    public float textTimeoutPerChar = 0.08f; //this is not used right now

    private GameController game;
    private DialogSceneObject lastDialog;
    private DialogSceneObject thisDialog;
    private DialogSceneObject nextDialog;
    /// <summary>
    /// When set, the box is dismissed after the scene's secondsUntilFadeOut, and the continue
    /// prompt is left out.
    /// </summary>
    private bool runCounter = false; //option for a dialog scene to automatically proceed to the next one after x seconds
    private float counter;

    void Start() {
        GameObject ctrl = GameObject.Find("CTRL_Game");
        if(ctrl == null) {
            Debug.LogError("No CTRL_Game object present! This means trouble.");
        }
        game = ctrl.GetComponent<GameController>();

        choicesBox.enabled = false;
    }

    void Update() {
        if(runCounter) {
            counter -= Time.deltaTime;
            if(counter <= 0) {
                clearBox();
                runCounter = false;
            }
        }
    }

    /*
        Trigger the text system to read a new dialog scene object.
    */
    public void doDialogScene(DialogSceneObject dialog) {
        // A null dialog leaves the current display unchanged, so callers can pass the end of a
        // chain.
        if(dialog == null) {
            return;
        }

        lastDialog = thisDialog;
        thisDialog = dialog;
        nextDialog = thisDialog.nextScene;

        if(thisDialog.addToInventoryOfNothing != "") {
            game.addNothing(thisDialog.addToInventoryOfNothing);
        }

        if(thisDialog.musicClip != null) {

            bool playChosenTrack = true;
            // A track that is already playing is not restarted when the next scene asks for the
            // same clip.
            if(game.musicPlayer.isPlaying) {
                if (game.musicPlayer.clip == thisDialog.musicClip) {
                    playChosenTrack = false;
                }
            }
            if(playChosenTrack) {
                game.musicPlayer.clip = thisDialog.musicClip;
                game.musicPlayer.loop = thisDialog.musicLoops;
                game.musicPlayer.volume = thisDialog.musicVolume;
                game.musicPlayer.Play();
            }
        }

        switch(thisDialog.id) {
            case "outro_branch_1":
                Debug.Log("outro_branch_1");
                // The outro branches on how many items were gathered: none, up to two, or more.
                // This needs at least three choiceScenes, and the chosen scene is shown right away
                // by recursion, which leaves nothing more for this call to do.
                if(game.nothings == null || game.nothings.Count == 0) {
                    Debug.Log("-A-");
                    nextDialog = thisDialog.choiceScenes[0];
                } else if(game.nothings.Count <= 2) {
                    Debug.Log("-B-");
                    nextDialog = thisDialog.choiceScenes[1];
                } else {
                    Debug.Log("-C-");
                    nextDialog = thisDialog.choiceScenes[2];
                }
                doFullImage(true);
                doDialogScene(nextDialog);
                return;
        }

        runCounter = false;
        if(thisDialog.secondsUntilFadeOut > 0) {
            runCounter = true;
            counter = thisDialog.secondsUntilFadeOut;
        }

        if(thisDialog.fullscreenImage != null) {
            imageFull.sprite = thisDialog.fullscreenImage;
        }

        choicesBox.enabled = false;
        string choicesString = "";
        if(thisDialog.choices.Length > 0) {
            choicesBox.enabled = true;
            // Scenes with choices point back to themselves, so Interact1 (choice 0) stays on this
            // page until 1, 2 or 3 is pressed.
            nextDialog = thisDialog;

            // If choiceScenes is set and the lengths differ, the list is left blank, but the box
            // is still enabled.
            if(thisDialog.choiceScenes != null && thisDialog.choices.Length != thisDialog.choiceScenes.Length) {
                Debug.LogWarning("Choices arrays don't match in " + gameObject.name);
            } else {
                choicesString = makeChoicesString(thisDialog.choices);
            }
        } else if(!runCounter) {
            choicesBox.enabled = true;
            choicesString = "— E or [SPACE] —";
        }

        // Pressing Interact1 on a choice page shows the same scene again, and this check skips the
        // repeated sound and fade.
        if(thisDialog != lastDialog) {
            if(thisDialog.soundEffectClip == null) {
                game.sfxPlayer.clip = game.soundConfirm1;
                game.sfxPlayer.Play();
            } else {
                game.sfxPlayer.clip = thisDialog.soundEffectClip;
                game.sfxPlayer.Play();
            }            
            doText(thisDialog.paragraphText, choicesString);
        }
    }


    public void doChoice(int choice) {
        if(thisDialog == null) {
            return;
        }

        if(thisDialog.choices.Length > 0) { //if there are choices
            // Choice 0 or an out-of-range choice keeps nextDialog as set by doDialogScene, which
            // is the scene itself when it has choices.
            if(choice == 1 && thisDialog.choiceScenes.Length >= 1) {
                nextDialog = thisDialog.choiceScenes[0]; //set nextDialog to the first scene
            } else if(choice == 2 && thisDialog.choiceScenes.Length >= 2) {
                nextDialog = thisDialog.choiceScenes[1]; //set nextDialog to the second scene
            } else if(choice == 3 && thisDialog.choiceScenes.Length >= 3) {
                nextDialog = thisDialog.choiceScenes[2];  //set nextDialog to the third scene
            }
        } else {

        }
    }

    //wrapper function
    public DialogSceneObject getNextDialog() {
        return nextDialog;
    }

    /* 
        "Print" some text.
    */
    public void doText(string textString, string choicesString) {        
        // $NOTHINGS is replaced with the gathered list at the moment this text is shown.
        string replaced = textString.Replace("$NOTHINGS", game.listNothings());

        textbox.text = replaced;
        choicesBox.text = choicesString;

        //fade in
        textbox.canvasRenderer.SetAlpha(0);
        // The alpha is reset to 0 first so every new text fades in from empty, even after a
        // fade-out.
        textbox.CrossFadeAlpha(1, 0.25f, true);

        panelBackground.canvasRenderer.SetAlpha(0);
        panelBackground.CrossFadeAlpha(1, 0.25f, true);

        // clearBox fades the choices out too, so they fade in again with the text.
        choicesBox.canvasRenderer.SetAlpha(0);
        choicesBox.CrossFadeAlpha(1, 0.25f, true);
    }

    private string makeChoicesString(string[] choices) {
        string ret = "";
        int i = 1; //index
        foreach(string x in choices) {
            ret += i + ". " + x + "\n";
            i++;
        }
        return ret;
    }

    /*
        Remove any text and dismiss the dialog box.
    */
    public void clearBox() {

        //fade out
        textbox.CrossFadeAlpha(0, 0.5f, false);
        choicesBox.CrossFadeAlpha(0, 0.5f, false);
        panelBackground.CrossFadeAlpha(0, 0.5f, false);

        // Clearing both means the next scene always counts as new and gets its sound and text.
        lastDialog = null;
        thisDialog = null;
    }

    /* 
        Turn the full image display on/off
    */
    public void doFullImage(bool doIt) {
        if(doIt) {
            imageFull.enabled = true;
        } else {
            imageFull.enabled = false;
        }
    }
}

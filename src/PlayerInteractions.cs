/*
 * Each frame shows the name of the entity in range with its panel, or hides both. On an Interact1
 * press, when interactions are allowed, it interacts with that entity and shows the dialog it
 * returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInteractions : MonoBehaviour {
    public Text text;
    public Image panelImage;

    private GameController game;
    private PlayerRange range;
    private EntityScript entity;

    void Start() {
        GameObject ctrl = GameObject.Find("CTRL_Game");
        if(ctrl == null) {
            Debug.LogError("No CTRL_Game object present! This means trouble.");
        }
        game = ctrl.GetComponent<GameController>();

        range = GetComponent<PlayerRange>();
        if(range == null) {
            Debug.LogWarning("No range script found");
        }
    }

    void Update() {
        // Cleared first every frame, so the label disappears as soon as nothing is in range.
        text.text = "";
        panelImage.enabled = false;

        if(range.currentObject != null) {
            entity = range.currentObject;
            text.text = entity.niceName;
            panelImage.enabled = true;

            if(game.allowPlayerInteractions) {
                if(Input.GetButtonDown("Interact1")) {
                    game.displayInteraction(entity.Interact());
                }
            }
        }
    }
}

/*
 * Makes a world object interactable. Each interaction plays an optional sound, then acts by the
 * object's type: it starts an NPC conversation, removes a pick-up, or hands back its examine
 * dialog. The caller gets the scene to show, or null when the controller has already taken over,
 * as for conversations or an ending.
 */
using UnityEngine;

public class EntityScript : MonoBehaviour
{
    private GameController game;

    public enum Type{NPC, PickUp, Fixture, Sign, AutoText}; 
    public Type type;
    public string niceName = "(unnamed)";
    public bool allowInteract = true;
    public DialogSceneObject dialogExamine;
    public DialogSceneObject dialogPickUp;
    public DialogSceneObject dialogConversationA;
    public DialogSceneObject dialogConversationB;
    public DialogSceneObject dialogConversationC;
    public bool interactionTriggersEnding;
    public AudioClip soundInteract;

    private int interactionCount = 0;
    private Collider2D collider_move;
    private Collider2D collider_range;
    private Rigidbody2D body;
    
    private void Start() {
        GameObject ctrl = GameObject.Find("/CTRL_Game");
        if(ctrl == null) {
            Debug.LogError("No CTRL_Game object present! This means trouble.");
        }
        game = ctrl.GetComponent<GameController>();

        collider_move = GetComponent<BoxCollider2D>();
        collider_range = GetComponent<CircleCollider2D>();
        body = GetComponent<Rigidbody2D>();
    }

    public DialogSceneObject Interact() {
        interactionCount++;
        
        DialogSceneObject ret = null;
        if(soundInteract != null) {
            game.sfxPlayer.clip = soundInteract;
            game.sfxPlayer.Play();
        }

        switch(type) {
            case Type.NPC:
                game.startDialog(dialogConversationA);
                break;

            case Type.PickUp:
                // Destroy takes effect at the end of the frame, so the pick-up dialog below is
                // still read and returned.
                Destroy(gameObject);
                if(dialogPickUp != null) {
                    ret = dialogPickUp;
                } else {
                    ret = dialogExamine;
                }
                break;

            default:
                ret = dialogExamine;
                break;
        }
        // This runs after the type handling, so sounds and dialog effects have already happened;
        // the null return leaves the outro to the controller's state machine.
        if(interactionTriggersEnding) {
            game.state = GameController.GameState.ToOutro;
            return null;
        }
        return ret;
    }

    void Update()
    {
        
    }
}

/*
 * Holds one dialog scene as an editor asset: its text, the scenes that follow it, and the image,
 * sound and music shown with it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "dialog", menuName = "SOs/Dialog Scene", order = 1)]
public class DialogSceneObject : ScriptableObject
{
    public string id = "";    
    [TextArea(10, 25)]
    public string paragraphText = "";
    public DialogSceneObject nextScene;
    public string[] choices;
    /// <summary>
    /// Picked by index, so answer 1 opens element 0.
    /// </summary>
    public DialogSceneObject[] choiceScenes;
    public string addToInventoryOfNothing;
    public Sprite fullscreenImage;
    public float secondsUntilFadeOut;
    public AudioClip soundEffectClip;
    public AudioClip musicClip;
    public float musicVolume = 0.6f;
    public bool musicLoops;
}

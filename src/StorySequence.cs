/*
 * Steps through an ordered array of dialog scenes and remembers the current index; out-of-range
 * lookups log and return null.
 */
using UnityEngine;

public class StorySequence : MonoBehaviour
{
    public DialogSceneObject[] scenes;

    private int currentScene;

    private bool validateScene(int sceneIndex) {
        if(sceneIndex < 0) {
            Debug.Log("sceneIndex less than 0:" + sceneIndex);
            return false;
        }

        if(sceneIndex > (scenes.Length - 1)) {
            Debug.Log("sceneIndex greater than array length:" + sceneIndex);
            return false;
        }

        return true;
    }
    
    private DialogSceneObject getScene(int sceneIndex) {
        if(!validateScene(sceneIndex)) {
            return null;
        }

        return scenes[sceneIndex];
    }

    /// <summary>
    /// The index is stored even when it is invalid, so stepping past the end leaves it at Length
    /// and IsLastScene false.
    /// </summary>
    public DialogSceneObject setScene(int sceneIndex) {
        currentScene = sceneIndex;
        return getScene(currentScene);
    }

    public DialogSceneObject getFirstScene() {
        currentScene = 0;
        // No range check here: an empty array throws IndexOutOfRangeException.
        return scenes[0];
    }

    public DialogSceneObject getNextScene() {
        // Pre-increment, so from scene 0 this returns scene 1.
        return setScene(++currentScene);
    }

    public bool IsLastScene() {
        if(currentScene == (scenes.Length -1 )) {
            return true;
        }
        return false;
    }
}

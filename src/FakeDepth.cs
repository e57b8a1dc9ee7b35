/*
 * Draws lower sprites in front: y 2.5 gives sortingOrder 10000 - 250 = 9750, and y 1 gives 9900.
 * Still objects set it once, moving ones every frame.
 */
using UnityEngine;

public class FakeDepth : MonoBehaviour
{
    private SpriteRenderer sr;
    public bool isMoving = false;
    public float yOffset = 0;

    private void Start() {
        sr = GetComponent<SpriteRenderer>();

        if(!isMoving) {
            sr.sortingOrder = 10000 - Mathf.RoundToInt((transform.position.y + yOffset)*100);
        }
    }

    void Update()
    {
        if(isMoving) {
            sr.sortingOrder = 10000 - Mathf.RoundToInt((transform.position.y + yOffset)*100);
        }
    }
}

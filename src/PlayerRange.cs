/*
 * Each frame finds an interactable entity near the player by querying an offset circle, and
 * exposes it in currentObject, or null when there is none.
 */
using System;
using UnityEngine;

public class PlayerRange : MonoBehaviour
{
    public float range = 0.7f;
    public GameController game;
    public Collider2D[] playerColldiers;
    public float rangeOffsetX;
    public float rangeOffsetY;
    public EntityScript currentObject;

    private Vector3 offset;
    private Collider2D[] objectsInRange;
    
    void Start() {
        objectsInRange = new Collider2D[10];
        // The offset is fixed here, so later changes to rangeOffsetX or rangeOffsetY move the
        // debug line but not the query circle.
        offset = new Vector3(rangeOffsetX, rangeOffsetY, 0);
    }

    void Update() {
        currentObject = null;

        Debug.DrawLine(
            new Vector3(transform.position.x + rangeOffsetX, transform.position.y + rangeOffsetY, transform.position.z),
            new Vector3(transform.position.x + rangeOffsetX + range, transform.position.y + rangeOffsetY + range, transform.position.z),
            Color.red
        );

        if(Physics2D.OverlapCircleNonAlloc(transform.position + offset, range, objectsInRange) > 0) {
            // Up to 10 colliders; the last one in the buffer with an EntityScript wins.
            foreach(Collider2D c in objectsInRange) {
                if(c == null) {
                    continue;
                }

                if(c.GetComponent<EntityScript>() != null) {
                    currentObject = c.GetComponent<EntityScript>();
                }
            }
        }
        // Clearing matters because the loop walks all ten slots, not just the returned count.
        Array.Clear(objectsInRange, 0, objectsInRange.Length);
    }
}

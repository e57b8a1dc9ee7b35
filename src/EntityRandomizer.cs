/*
 * At start, gives the object a random sprite from sprites and a random display name from names,
 * each picked separately.
 */
using UnityEngine;

public class EntityRandomizer : MonoBehaviour
{
    public Sprite[] sprites;
    public string[] names;

    // Start is called before the first frame update
    void Start()
    {
        SpriteRenderer sp = GetComponent<SpriteRenderer>();
        EntityScript es = GetComponent<EntityScript>();

        sp.sprite = sprites[Random.Range(0, sprites.Length)];
        es.niceName = names[Random.Range(0, names.Length)];
    }
}

// A stand-in of the Unity engine, for running the game's scripts here: physics, sprites and sound.
// Nothing is drawn or heard; the objects keep what the scripts set. Only what the scripts and the
// example call.
namespace UnityEngine {
    public class Collider2D : Behaviour {
    }

    /// <summary>Takes no part in the queries of this stand-in, which only circles answer.</summary>
    public class BoxCollider2D : Collider2D {
    }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;
    }

    public static class Physics2D {
        /// <summary>Fills results with the circle colliders that the circle touches, as many as fit.</summary>
        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results) {
            int found = 0;
            foreach(GameObject g in GameObject.scene) {
                CircleCollider2D c = g.GetComponent<CircleCollider2D>();
                if(c != null && found < results.Length && ((Vector2)g.transform.position - point).magnitude <= radius + c.radius) {
                    results[found++] = c;
                }
            }
            return found;
        }
    }

    public class Rigidbody2D : Component {
        public Vector2 position { get { return transform.position; } }

        public void MovePosition(Vector2 position) {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }

    public class Sprite : Object {
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
        }
    }
}

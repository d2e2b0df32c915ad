// Stands in for Unity's engine (2D physics, plain: no gravity, no solid collisions; colliders are
// boxes). A plain stand-in so that the game's scripts run here. It is not Unity.
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyConstraints2D { None, FreezeAll }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public RigidbodyConstraints2D constraints;

        public Vector2 position {
            get => transform.position;
            set => transform.position = value;
        }

        public float rotation {
            get {
                Vector3 right = transform.rotation * new Vector3(1, 0, 0);
                return Mathf.Atan2(right.y, right.x) * Mathf.Rad2Deg;
            }
            set => transform.rotation = Quaternion.Euler(0, 0, value);
        }

        // Mass 1.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>The box's size, scaled by its transform.</summary>
        public Vector2 size = new Vector2(1, 1);
    }

    public class BoxCollider2D : Collider2D { }

    public class CapsuleCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }
}

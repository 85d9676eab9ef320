// Stand-in for the Unity engine: simple 2D bodies and colliders. The physics engine is not rebuilt:
// bodies move by their velocity, and the host delivers contacts with GameObject.SendMessage.
namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    [System.Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = velocity + force;

        bool moved;

        public void MovePosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
            moved = true;
        }

        // An object activated again starts at rest.
        internal override void Enable() => velocity = Vector2.zero;

        // By its velocity, under gravity unless kinematic; a body moved by MovePosition takes that move
        // instead.
        internal void Step(float deltaTime)
        {
            if (moved) { moved = false; return; }
            if (!isKinematic) velocity = velocity + Physics2D.gravity * deltaTime;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
            transform.position = transform.position + (Vector3)(velocity * deltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual float Reach(Vector2 point) => Vector2.Distance(point, transform.position);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Reach(Vector2 point) => base.Reach(point) - radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override float Reach(Vector2 point)
        {
            Vector2 c = transform.position;
            float dx = System.Math.Max(System.Math.Abs(point.x - c.x) - size.x / 2, 0);
            float dy = System.Math.Max(System.Math.Abs(point.y - c.y) - size.y / 2, 0);
            return Vector2.Distance(new Vector2(dx, dy), Vector2.zero);
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        internal static readonly Vector2 gravity = new Vector2(0, -9.81f);

        // An enabled collider of an active object on one of the layers, within radius of point.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                    foreach (Component k in go.components)
                        if (k is Collider2D c && c.enabled && c.Reach(point) <= radius) return c;
            return null;
        }
    }
}

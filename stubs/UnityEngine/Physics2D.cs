// Stands in for the Unity engine, which these machines do not have: plain 2D physics with gravity,
// axis-aligned boxes and the collision and trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        HashSet<Collider2D> contacts = new HashSet<Collider2D>();

        /// <summary>
        /// An impulse on a body of mass 1.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);

        /// <summary>
        /// Falls and moves; a box it would overlap that is not a trigger stops it. A contact is
        /// entered once, until the boxes part.
        /// </summary>
        internal void Step(float dt)
        {
            velocity.y -= 9.81f * dt;
            var last = transform.position;
            var move = (Vector3)velocity * dt;
            transform.position = last + move;
            var box = GetComponent<BoxCollider2D>();
            if (!box)
            {
                return;
            }
            var touching = Engine.Live<BoxCollider2D>().Where(o => o.gameObject != gameObject && box.Overlaps(o)).ToList();
            var blocking = touching.Where(o => !o.isTrigger && !box.isTrigger).ToList();
            contacts.IntersectWith(touching);
            if (blocking.Any())
            {
                // Stops against the box: the furthest part of the step that overlaps none.
                float free = 0, step = 1;
                for (int i = 0; i < 10; i++)
                {
                    step /= 2;
                    transform.position = last + move * (free + step);
                    free += blocking.Any(box.Overlaps) ? 0 : step;
                }
                transform.position = last + move * free;
                velocity = new Vector2(0, 0);
            }
            foreach (var other in touching)
            {
                if (!contacts.Add(other))
                {
                    continue;
                }
                foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (blocking.Contains(other))
                    {
                        Engine.Send(script, "OnCollisionEnter2D", new Collision2D(other.gameObject));
                    }
                    else
                    {
                        Engine.Send(script, "OnTriggerEnter2D", other);
                    }
                }
            }
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// An axis-aligned box of size around the position.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Mathf.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Mathf.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other) => gameObject = other;
    }
}

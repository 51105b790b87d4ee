// Stand-in for the Unity engine (UnityEngine): 2D physics reduced to trigger lines. An EdgeCollider2D is a
// horizontal line; a collider whose canvas y crosses it between two frames triggers OnTriggerEnter2D on the
// line's object.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [field: SerializeField] public Vector2 offset { get; set; }

        /// <summary>
        /// Canvas y of the RectTransform (0 for a plain Transform) plus the offset.
        /// </summary>
        internal float y => (transform is RectTransform rect ? rect.canvasPosition.y : 0) + offset.y;
    }

    public class BoxCollider2D : Collider2D { }

    public class EdgeCollider2D : Collider2D { }

    public static partial class Engine
    {
        /// <summary>
        /// Each collider's y in the previous frame; a collider is forgotten when its object goes inactive.
        /// </summary>
        static Dictionary<Collider2D, float> colliderY = new Dictionary<Collider2D, float>(ReferenceEqualityComparer.Instance);

        internal static void ForgetColliders(GameObject gameObject)
        {
            foreach (Collider2D collider in gameObject.components.OfType<Collider2D>())
                colliderY.Remove(collider);
        }

        static int Side(float y, float line) => y > line ? 1 : y < line ? -1 : 0;

        static void StepPhysics()
        {
            List<Collider2D> colliders = objects.Where(gameObject => gameObject.activeInHierarchy)
                .SelectMany(gameObject => gameObject.components.OfType<Collider2D>()).Where(collider => collider.enabled).ToList();
            var now = new Dictionary<Collider2D, float>(ReferenceEqualityComparer.Instance);
            foreach (Collider2D collider in colliders)
                now[collider] = collider.y;
            var crossings = new List<(EdgeCollider2D edge, Collider2D other)>();
            foreach (EdgeCollider2D edge in colliders.OfType<EdgeCollider2D>())
                foreach (Collider2D other in colliders)
                    if (other != edge && colliderY.TryGetValue(other, out float before))
                    {
                        int was = Side(before, now[edge]);
                        if (was != 0 && Side(now[other], now[edge]) != was)
                            crossings.Add((edge, other));
                    }
            colliderY = now;
            foreach ((EdgeCollider2D edge, Collider2D other) in crossings)
                foreach (MonoBehaviour behaviour in edge.GetComponents<MonoBehaviour>())
                    if (Alive(behaviour) && other.gameObject.activeInHierarchy)
                        Send(behaviour, "OnTriggerEnter2D", other, typeof(Collider2D));
        }
    }
}

// A stand-in for Unity, written from the game's calls: 2D rays and touches between the colliders of
// the loaded scene's active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        // The pairs touching at the last step, each pair both ways round: (receiver, other).
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        static List<Collider2D> Live()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject g in EngineLoop.Objects)
                if (g != null && g.activeInHierarchy)
                    foreach (Collider2D c in g.GetComponents<Collider2D>())
                        if (c.enabled) found.Add(c);
            return found;
        }

        // The nearest collider that the ray passes through within distance, where a collider lies in
        // the plane z of its object.
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
        {
            RaycastHit2D hit = new RaycastHit2D();
            if (ray.direction.z == 0f) return hit;
            float best = float.PositiveInfinity;
            foreach (Collider2D c in Live())
            {
                float t = (c.transform.position.z - ray.origin.z) / ray.direction.z;
                if (t < 0f || t > distance || t >= best) continue;
                Vector3 p = ray.origin + ray.direction * t;
                if (!c.Contains(p.x, p.y)) continue;
                best = t;
                hit.collider = c;
            }
            return hit;
        }

        // One physics step, run by EngineLoop each frame while time runs: every object whose collider
        // overlaps another's gets OnCollisionStay2D, and OnCollisionExit2D once they part (or one of
        // them is switched off or gone).
        internal static void Simulate()
        {
            if (Time.timeScale == 0f) return;
            List<Collider2D> all = Live();
            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j]))
                    {
                        now.Add(Tuple.Create(all[i], all[j]));
                        now.Add(Tuple.Create(all[j], all[i]));
                    }
            HashSet<Tuple<Collider2D, Collider2D>> before = touching;
            touching = now;
            foreach (Tuple<Collider2D, Collider2D> pair in now)
                Send(pair, "OnCollisionStay2D");
            foreach (Tuple<Collider2D, Collider2D> pair in before)
                if (!now.Contains(pair))
                    Send(pair, "OnCollisionExit2D");
        }

        static void Send(Tuple<Collider2D, Collider2D> pair, string message)
        {
            if (pair.Item1 != null && pair.Item2 != null && pair.Item1.gameObject.activeInHierarchy)
                EngineLoop.SendMessage(pair.Item1.gameObject, message, new Collision2D(pair.Item2));
        }
    }
}

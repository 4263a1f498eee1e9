/*
 * Stand-in for the Unity engine: 2D casts. BoxCastAll sweeps a box along a direction and reports
 * every BoxCollider2D on the given layers that it touches, nearest first; of colliders touched at
 * the same distance, the one whose centre is nearest the box's comes first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction * (1f / direction.magnitude);
            List<(RaycastHit2D hit, float centreDistance)> hits = new List<(RaycastHit2D, float)>();
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0)
                    continue;
                Vector2 centre = (Vector2)box.transform.position + box.offset;
                Vector2 half = (size + box.size) * 0.5f;
                // The stretch of the sweep in which the two boxes overlap on both axes.
                float enter = 0f, leave = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    float from = axis == 0 ? origin.x : origin.y;
                    float step = axis == 0 ? dir.x : dir.y;
                    float c = axis == 0 ? centre.x : centre.y;
                    float h = axis == 0 ? half.x : half.y;
                    if (step == 0f)
                    {
                        if (Math.Abs(from - c) > h)
                            leave = -1f;
                        continue;
                    }
                    float t1 = (c - h - from) / step, t2 = (c + h - from) / step;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (enter > leave)
                    continue;
                hits.Add((new RaycastHit2D { transform = box.transform, distance = enter }, Vector2.Distance(origin, centre)));
            }
            return hits.OrderBy(h => h.hit.distance).ThenBy(h => h.centreDistance).Select(h => h.hit).ToArray();
        }
    }
}

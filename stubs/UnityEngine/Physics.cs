// Stand-in for the Unity engine's physics: every collider that exists is taken as a sphere round its
// object's position, and rays and overlaps are tested against those spheres.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Collider : Component
{
    public float radius = 0.5f;

    public Collider()
    {
        Physics.s_colliders.Add(this);
    }
}

public struct RaycastHit
{
    public Vector3 point;
    public Collider collider;
}

public static class Physics
{
    internal static readonly List<Collider> s_colliders = new();

    /// <summary>
    /// Each live collider counts as a sphere of its radius round its transform's position, not as
    /// its real shape as in Unity.
    /// </summary>
    public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
    {
        var hits = new List<RaycastHit>();
        direction = direction.normalized;
        foreach (var collider in s_colliders.Where(collider => collider))
        {
            Vector3 toCenter = collider.transform.position - origin;
            float along = Vector3.Dot(toCenter, direction);
            float offLineSquared = toCenter.sqrMagnitude - along * along;
            float radiusSquared = collider.radius * collider.radius;
            if (offLineSquared > radiusSquared) continue;
            float distance = along - Mathf.Sqrt(radiusSquared - offLineSquared);
            if (distance >= 0f && distance <= maxDistance)
                hits.Add(new RaycastHit { point = origin + direction * distance, collider = collider });
        }

        return hits.ToArray();
    }

    public static Collider[] OverlapSphere(Vector3 position, float radius)
    {
        return s_colliders.Where(collider =>
            collider && Vector3.Distance(collider.transform.position, position) <= radius + collider.radius).ToArray();
    }
}

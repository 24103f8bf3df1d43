/*
 * Answers whether a ray hits any of the object's colliders within 20 units, gathering colliders
 * from its children at Start when none are assigned.
 */
using UnityEngine;

public class HitObjectController : MonoBehaviour
{
    private const float MaxDistance = 20f;

    [SerializeField]
    private Collider[] colliders;

    private void Start()
    {
        FindColliders();
    }

    [ContextMenu("Find control colliders")]
    private void FindControlColliders()
    {
        // Clearing first forces FindColliders to rescan the children instead of keeping the
        // serialized list.
        colliders = null;
        FindColliders();
    }

    private void FindColliders()
    {
        // A non-empty assigned array is kept as it is.
        if (colliders == null || colliders.Length == 0)
        {
            colliders = GetComponentsInChildren<Collider>();
        }
    }

    public bool IsHit(Ray hitRay)
    {
        if (colliders == null || colliders.Length == 0)
        {
            Debug.LogError("No colliders in hit object " + name);
            return false;
        }

        foreach (var hitCollider in colliders)
        {
            RaycastHit hit;
            // Collider.Raycast tests only this collider and ignores the rest of the scene; the
            // first hit ends the search.
            if (hitCollider.Raycast(hitRay, out hit, MaxDistance))
            {
                return true;
            }
        }

        return false;
    }
}

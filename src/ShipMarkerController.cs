/*
 * Places the marker root at a position and offsets its child marker along local X by the orbital
 * distance.
 */
using UnityEngine;

public class ShipMarkerController : MonoBehaviour
{
    [SerializeField]
    private Transform shipMarkerTransform;

    public void SetPosition(Vector3 position, float orbitalDistance = 0)
    {
        transform.position = position;
        shipMarkerTransform.localPosition = new Vector3(orbitalDistance, 0, 0);
    }
}

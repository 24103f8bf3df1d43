/*
 * Billboards the object by copying a camera's rotation each frame, falling back to Camera.main
 * when none is assigned.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public Transform targetCameraTransform;
    private Transform objectTransform;

    void Start()
    {
        if (targetCameraTransform == null)
        {
            targetCameraTransform = Camera.main.transform;
        }
        objectTransform = transform;
        // Aligns the object at once instead of waiting for the first Update.
        Update();
    }

    void Update()
    {
        if (targetCameraTransform != null)
        {
            objectTransform.rotation = targetCameraTransform.rotation;
        }
    }
}

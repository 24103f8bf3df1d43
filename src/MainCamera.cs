/*
 * Publishes its Camera and the view's half-size in world units through statics, refreshed whenever
 * the screen resolution changes, in play and in edit mode.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class MainCamera : MonoBehaviour
{
    public static Camera mainCamera;
    public static Vector2 size;

    private int currentWidth = 0;
    private int currentHeight = 0;

    public static void UpdateAspect()
    {
        if (mainCamera != null)
        {
            // y is orthographicSize and x scales it by the aspect ratio: 1920x1080 with size 5
            // gives (8.89, 5).
            size = new Vector2(Screen.width, Screen.height) * (mainCamera.orthographicSize / Screen.height);
        }
    }

    void Awake()
    {
        mainCamera = GetComponent<Camera>();
        UpdateAspect();
    }

    void Update()
    {
        if (currentWidth != Screen.width || currentHeight != Screen.height)
        {
            currentWidth = Screen.width;
            currentHeight = Screen.height;
            UpdateAspect();
        }
    }
}

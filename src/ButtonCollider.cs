/*
 * Turns a game object into a tappable button: its box collider is hit-tested with rays from
 * MainCamera.mainCamera through each touch or mouse position, and the stored action runs on
 * release. A touch must begin and end over the collider with the same finger, which touchId tracks
 * between frames, while a mouse release alone is enough.
 */
using UnityEngine;

public class ButtonCollider : MonoBehaviour
{
    public delegate void Action();

    public Vector3 size = Vector3.one;

    BoxCollider buttonCollider;
    const float SCREEN_RAY_LENGTH = 20;

    /// <summary>
    /// Single callback; AddReceiver and AddToObject replace it rather than add to it.
    /// </summary>
    Action action = null;

    /// <summary>
    /// Finger that began a press over the collider; -1 while none is tracked.
    /// </summary>
    int touchId = -1;

    public void AddReceiver(Action newAction)
    {
        action = newAction;
    }

    /// <summary>
    /// Don't forget to set camera on canvas
    /// </summary>
    public static ButtonCollider AddToObject(GameObject buttonObject, Vector3 size, Action action = null)
    {
        var btnCollider = buttonObject.AddComponent<ButtonCollider>();
        // Set before Start runs, so Start copies it onto the collider; changing size after Start
        // no longer affects the collider.
        btnCollider.size = size;
        btnCollider.action = action;
        return btnCollider;
    }

    public static ButtonCollider AddToObject(GameObject buttonObject, float size = 1, Action action = null)
    {
        return AddToObject(buttonObject, Vector3.one * size, action);
    }

    void Start()
    {
        buttonCollider = gameObject.GetComponent<BoxCollider>();
        if (buttonCollider == null)
        {
            buttonCollider = gameObject.AddComponent<BoxCollider>();
        }
        buttonCollider.size = size;
    }

    void Update()
    {
        for (int i = 0; i < Input.touches.Length; i++)
        {
            if (Input.touches[i].phase == TouchPhase.Began)//start
            {
                RaycastHit hit;

                // Rays reach only SCREEN_RAY_LENGTH units from the camera, and the break stops
                // scanning further touches this frame once one is claimed.
                if (buttonCollider.Raycast(MainCamera.mainCamera.ScreenPointToRay(Input.touches[i].position), out hit, SCREEN_RAY_LENGTH))
                {
                    touchId = Input.touches[i].fingerId;

                    break;
                }
            }
            // A cancelled touch that ends over the collider fires the action just like a lifted
            // one.
            if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)//end или cancel
            {
                RaycastHit hit;
                if (buttonCollider.Raycast(MainCamera.mainCamera.ScreenPointToRay(Input.touches[i].position), out hit, SCREEN_RAY_LENGTH))
                {
                    if (touchId == Input.touches[i].fingerId && action != null)
                    {
                        action.Invoke();
                    }

                    // Reset only when the ending touch hits the collider; a finger lifted
                    // elsewhere leaves touchId set until a later end over the button.
                    touchId = -1;
                    break;
                }
            }
        }

        // For the mouse, a release over the button is enough; the press may have started
        // elsewhere. While there are touches the mouse is only their simulation, so it is skipped.
        if (Input.touches.Length == 0 && Input.GetMouseButtonUp(0)) // with mouse
        {
            RaycastHit hit;
            if (buttonCollider.Raycast(MainCamera.mainCamera.ScreenPointToRay(Input.mousePosition), out hit, SCREEN_RAY_LENGTH))
            {
                if (action != null)
                {
                    action.Invoke();
                }
            }
        }
    }
}

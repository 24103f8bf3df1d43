using UnityEngine;

/// <summary>
/// Rotates the object while the chosen mouse button is held, based on how far the cursor moves each
/// frame.
/// </summary>
public class RotationController : MonoBehaviour
{
    private Vector2 startMousePosition; // Stored here the position of click on things.
    private bool isMouseDown; // Stores here the information about, pressed the mouse button or not.

    [SerializeField]
    float rotationSpeed = 0.4f;
    [SerializeField]
    int mouseButtonNumber = 0;

    void Update()
    {
        bool isPointerOverGameObject = false;
        if (UnityEngine.EventSystems.EventSystem.current != null)
        {
            isPointerOverGameObject = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
        }
        
        // Presses that start over UI are ignored, but a release anywhere ends the drag.
        if (Input.GetMouseButtonDown(mouseButtonNumber) && !isPointerOverGameObject)
        {
            isMouseDown = true;
            startMousePosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(mouseButtonNumber))
        {
            isMouseDown = false;
        }

        if (isMouseDown)
        {
            var mousePosition = Input.mousePosition;
            // Vertical movement turns the object about the world X axis and horizontal movement
            // about the world Y axis, because the rotation is multiplied in on the left. For
            // example, dragging 10 px right at speed 0.4 turns it 4 degrees about Y.
            transform.rotation = Quaternion.Euler((startMousePosition.y - mousePosition.y) * rotationSpeed, (startMousePosition.x - mousePosition.x) * -rotationSpeed, 0) * transform.rotation; // We rotate an object to mouse position.
            // Storing the position each frame makes the rotation follow the per-frame movement,
            // not the total drag.
            startMousePosition = mousePosition; // Storing the position of the mouse.
        }
     }
}

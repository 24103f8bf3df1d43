/*
 * Counts frames in windows of about one second and draws the last count as a label; one instance
 * survives scene loads.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    private static FPS instance;
    private float timeA;
    private int fps;
    private int lastFPS;

    public GUIStyle textStyle;

    private void Awake()
    {
        // A second instance destroys only this component, not its game object.
        if (instance != null)
            Destroy(this);
        else
            instance = this;
    }

    void Start()
    {
        timeA = Time.time;
        // Overrides any font size set in the Inspector.
        textStyle.fontSize = 40;
        DontDestroyOnLoad(this);
    }

    void Update()
    {
        if (Time.time - timeA <= 1)
        {
            fps++;
        }
        else
        {
            // Adds the frame that closes the window, so 59 counted frames show as 60.
            lastFPS = fps + 1;
            timeA = Time.time;
            fps = 0;
        }
    }

    private void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 50, 50), lastFPS.ToString(), textStyle);
    }
}

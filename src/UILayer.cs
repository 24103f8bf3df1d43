using UnityEngine;

/// <summary>
/// One UI layer of the scene's canvas; one is shown at a time.
/// </summary>
public class UILayer : MonoBehaviour
{
    /// <summary>
    /// Hides the other layers and shows T's, found even while its object is inactive.
    /// </summary>
    public static T Show<T>() where T : UILayer
    {
        HideAll();
        foreach (var layer in GetLayers())
        {
            if (layer is T shown)
            {
                shown.gameObject.SetActive(true);
                return shown;
            }
        }
        return null;
    }

    public static void HideAll()
    {
        foreach (var layer in GetLayers())
        {
            layer.gameObject.SetActive(false);
        }
    }

    private static UILayer[] GetLayers()
    {
        return FindObjectOfType<Canvas>().GetComponentsInChildren<UILayer>(true);
    }
}

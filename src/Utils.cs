using UnityEngine;

public static class Utils
{
    /// <summary>
    /// Makes a new object of that name holding a component T.
    /// </summary>
    public static T Create<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    public static T Create<T>(Transform parent, Vector3 position, string name) where T : Component
    {
        var result = Create<T>(name);
        result.transform.parent = parent;
        result.transform.localPosition = position;
        return result;
    }
}

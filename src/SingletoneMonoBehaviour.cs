using UnityEngine;

/// <summary>
/// Base of the behaviours that the game keeps one of.
/// </summary>
public class SingletoneMonoBehaviour<T> : MonoBehaviour where T : SingletoneMonoBehaviour<T>
{
}

using UnityEngine;

/// <summary>
/// One screen of the game. One state is shown at a time; the one active when the scene starts is
/// the first.
/// </summary>
public class State : MonoBehaviour
{
    private static State current;
    private bool isInited;

    /// <summary>
    /// Hides the current state and shows the scene's state of type T, found even while its object
    /// is inactive. Init runs on the first show, OnStateShow on each later one.
    /// </summary>
    public static T Show<T>() where T : State
    {
        var state = FindObjectOfType<T>(true);
        if (current != null && current != state)
        {
            current.gameObject.SetActive(false);
        }
        current = state;
        state.gameObject.SetActive(true);
        state.Open();
        return state;
    }

    private void Awake()
    {
        if (current == null)
        {
            current = this;
            Open();
        }
    }

    private void Open()
    {
        if (isInited)
        {
            OnStateShow();
            return;
        }
        isInited = true;
        Init();
    }

    protected virtual void Init()
    {
        OnStateShow();
    }

    protected virtual void OnStateShow()
    {
    }
}

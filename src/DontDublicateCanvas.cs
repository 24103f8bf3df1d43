/*
 * Keeps the canvas object alive across scene loads by exempting it from unloading in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class DontDublicateCanvas : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}

/*
 * Static entry point for floating texts. Show goes to a single instance, found in the scene or
 * created on demand. That instance reuses an inactive pooled effect, or else instantiates a new
 * one from the prefab loaded in Awake and adds it to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class TextEffects : MonoBehaviour
{
    private static TextEffects instance = null;
    public static TextEffects Instance
    {
        get
        {
            if (instance == null)
            {
                // The scene is searched only while the cached field is null, so a found instance
                // is reused on later calls.
                instance = FindObjectOfType<TextEffects>();
            }

            if(instance == null)
                instance= Utils.Create<TextEffects>(string.Empty);
            
            return instance;
        }
    }

    [SerializeField]
    private TextEffectController effectPrefab;
    [SerializeField]
    private List<TextEffectController> effectsPool = new List<TextEffectController>();

    private void Awake ()
    {
        effectPrefab = Resources.Load<TextEffectController>("Prefabs/TextEffectPrefab");
    }

    public static void Show(Vector3 position, string text, Color textColor)
    {
        Instance.ShowEffect(position, text, textColor);
    }

    private void ShowEffect(Vector3 position, string text, Color textColor)
    {
        foreach (var effectsController in effectsPool)
        {
            // An inactive object marks a finished effect, because TextEffectController deactivates
            // itself when its lifetime ends.
            if (!effectsController.gameObject.activeSelf)
            {
                effectsController.Init(position, text, textColor);
                return;
            }
        }

        // New effects are parented under this object and join the pool for later reuse.
        var effect = Instantiate(effectPrefab, transform);
        effect.Init(position, text, textColor);
        effectsPool.Add(effect);
    }


}

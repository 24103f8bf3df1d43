/*
 * Asset mapping characters to rectangles in a font atlas material; each glyph entry lists
 * characters that share one rect, flattened into a lookup dictionary on the first query.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public sealed class PixelFontConfig : ScriptableObject
{
    [SerializeField]
    Material fontMaterial;

    [SerializeField]
    List<Glypt> glyptsInfo = new List<Glypt>();
    /// <summary>
    /// Built lazily and never refreshed, so edits to glyptsInfo after the first lookup are not seen
    /// while this cache exists.
    /// </summary>
    Dictionary<char, Rect> cache;
    readonly Rect EmptyRect = new Rect(0, 0, 0, 0);

    public Rect GetRect(char symbol)
    {
        if (cache == null)
        {
            cache = GenerateCache(glyptsInfo);
        }
        
        if (cache.ContainsKey(symbol))
        {
            return cache[symbol];
        }
        // Unknown characters get a zero rect rather than failing.
        return EmptyRect;
    }

    public bool ContainsSymbol(char symbol)
    {
        if (cache == null)
        {
            cache = GenerateCache(glyptsInfo);
        }

        return cache.ContainsKey(symbol);
    }
    
    public Material GetMaterial()
    {
        return fontMaterial;
    }

    Dictionary<char, Rect> GenerateCache(List<Glypt> glyptsInfo)
    {
        var result = new Dictionary<char, Rect>();
        foreach (var glypt in glyptsInfo)
        {
            if (!string.IsNullOrEmpty(glypt.symbols))
            {
                foreach (var symbol in glypt.symbols)
                {
                    // Dictionary.Add throws if a character appears in more than one entry.
                    result.Add(symbol, glypt.rect); 
                }
            
            }
        }

        return result;
    }

    [System.Serializable]
    public sealed class Glypt
    {
        /// <summary>
        /// Every character of this string maps to rect.
        /// </summary>
        public string symbols;
        public Rect rect;

        public Glypt(Rect rect, string symbols = "")
        {
            this.symbols = symbols;
            this.rect = rect;
        }
    }
}

/*
 * Renders text as a mesh of textured quads, one grid cell per character, using rects and the
 * material from a PixelFontConfig. Columns advance along x and rows descend in negative y, each
 * cell fontSize units; rows wrap at maxLenght columns, either at word boundaries or per character.
 * Any change of text rebuilds the whole mesh through MeshGenerator.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public sealed class PixelFontMesh : MonoBehaviour                                
{
    [SerializeField]
    PixelFontConfig fontConfig;
    MeshRenderer meshRenderer;
    MeshFilter meshFilter;

    [SerializeField, TextArea(3, 10)]
    string text = string.Empty;
    public string Text {
        get { return text; }
        set {
            if (text != value)
            {
                SetText(value);   
            }
        }
    }

    [SerializeField]
    Vector2 fontSize = new Vector2(8, 8);
    [SerializeField]
    int maxLenght = 20;

    public MeshRenderer Renderer
    {
        get
        {
            if (meshRenderer == null)
            {
                meshRenderer = GetComponent<MeshRenderer>();
            }
            return meshRenderer;
        }
    }
    public MeshFilter Filter
    {
        get
        {
            if (meshFilter == null)
            {
                meshFilter = GetComponent<MeshFilter>();
            }
            return meshFilter;
        }
    }

    [SerializeField]
    Color fontColor = Color.white;

    [SerializeField]
    bool useWorldWrap = true;

    void Awake()
    {
        // Builds the mesh for text set in the Inspector; fontConfig must already be assigned.
        SetText(text);
    }

    public void SetText(string newText)
    {
        text = newText;
        // The whole mesh is regenerated on every change; the previous one is released.
        Destroy(Filter.sharedMesh);
        Filter.mesh = GenerateTextMesh(text, fontConfig);
        Renderer.material = fontConfig.GetMaterial();
    }

    Mesh GenerateTextMesh(string text, PixelFontConfig fontConfig)
    {
        MeshGenerator meshGenerator = new MeshGenerator();
        Coord charPosition = new Coord();
        if (!string.IsNullOrEmpty(text))
        {
            if (useWorldWrap)
            {
                string[] lines = text.Split('\n');
                foreach (var line in lines)
                {
                    var words = line.Split(' ');
                    foreach (var word in words)
                    {
                        // A word that would pass maxLenght moves to a new row only if it fits on
                        // an empty one; longer words start in place and break across the rows
                        // below. With maxLenght 20, x at 17 and a five-letter word, 22 exceeds 20,
                        // so the word starts at column 0 of the next row.
                        if (charPosition.x + word.Length > maxLenght && word.Length <= maxLenght)
                        {
                            charPosition.x = 0;
                            charPosition.y--;
                        }
                        foreach (var symbol in word)
                        {
                            // Characters missing from the config still get a quad, with a zero
                            // rect.
                            var rect = fontConfig.GetRect(symbol);
                            meshGenerator.AddGlypt(charPosition, fontSize, rect, fontColor);
                            if (charPosition.x >= maxLenght)
                            {
                                charPosition.x = 0;
                                charPosition.y--;
                            }
                            charPosition.x++;
                        }
                        // Leaves one empty cell as the gap between words.
                        charPosition.x++;
                    }
                    charPosition.x = 0;
                    charPosition.y--;
                }
            }
            else
            {
                foreach (var symbol in text)
                {
                    // Advancing before drawing puts the first glyph of each row in column 1, and
                    // spaces only take up a cell.
                    charPosition.x++;
                    if (symbol == ' ')
                    {

                    }
                    else if (symbol == '\n')
                    {
                        charPosition.x = 0;
                        charPosition.y--;
                    }
                    else
                    {
                        var rect = fontConfig.GetRect(symbol);
                        meshGenerator.AddGlypt(charPosition, fontSize, rect, fontColor);            
                    }
                    
                    // With maxLenght 20, glyphs fill columns 1 to 20 before the row changes.
                    if (charPosition.x >= maxLenght)
                    {
                        charPosition.x = 0;
                        charPosition.y--;
                    }
                }  
            }
        }
        return meshGenerator.Generate();
    }

    internal void SetColor(Color color)
    {
        // Uses the field filled by the Renderer property, which SetText in Awake has already read;
        // material returns this renderer's own material instance, so only this object changes
        // color.
        meshRenderer.material.color = color;
    }

    /// <summary>
    /// Accumulates vertices, colors, UVs and triangle indices per glyph and turns them into one
    /// Mesh.
    /// </summary>
    sealed class MeshGenerator
    {
        List<Vector3> vertex = new List<Vector3>();
        List<Color> colors = new List<Color>();
        List<Vector2> texCoord = new List<Vector2>();
        List<int> faces = new List<int>();

        int quadCounter;

        public void AddGlypt(Coord position, Vector2 size, Rect rect, Color color)
        {
            // Corners run bottom-left, top-left, top-right, bottom-right of the cell; for cell (2,
            // -1) and size 8 that spans (16, -8) to (24, 0).
            vertex.Add(new Vector3(position.x * size.x, position.y * size.y));
            vertex.Add(new Vector3(position.x * size.x, position.y * size.y + size.y));
            vertex.Add(new Vector3(position.x * size.x + size.x, position.y * size.y + size.y));
            vertex.Add(new Vector3(position.x * size.x + size.x, position.y * size.y));

            colors.Add(color);
            colors.Add(color);
            colors.Add(color);
            colors.Add(color);

            // The rect is used directly as UV coordinates in the same corner order, so it must be
            // given in normalized texture space.
            texCoord.Add(new Vector2(rect.xMin, rect.yMin));
            texCoord.Add(new Vector2(rect.xMin, rect.yMax));
            texCoord.Add(new Vector2(rect.xMax, rect.yMax));
            texCoord.Add(new Vector2(rect.xMax, rect.yMin));

            // quadCounter * 4 is this quad's first vertex, so the third glyph uses 8 to 11;
            // triangles (0,1,2) and (0,2,3) wind clockwise seen from negative z, which Unity draws
            // as front faces.
            faces.Add(quadCounter * 4);
            faces.Add(quadCounter * 4 + 1);
            faces.Add(quadCounter * 4 + 2);
            faces.Add(quadCounter * 4);
            faces.Add(quadCounter * 4 + 2);
            faces.Add(quadCounter * 4 + 3);

            quadCounter++;
        }

        public Mesh Generate()
        {
            // The default 16-bit index format caps a mesh at 65535 vertices, or 16383 glyphs.
            return new Mesh() {
                vertices = vertex.ToArray(),
                uv = texCoord.ToArray(),
                colors = colors.ToArray(),
                triangles = faces.ToArray()
            };
        }
    }
}

/*
 * Builds a bare PixelFontMesh in its own scene, setting its private font and width fields by
 * reflection. It then reads where each glyph's quad lands to check wrapping.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PixelFontMeshTests
{
    private static PixelFontMesh Label()
    {
        PixelFontMesh label = null;
        Host.LoadScene(() =>
        {
            var font = ScriptableObject.CreateInstance<PixelFontConfig>();
            typeof(PixelFontConfig).GetField("fontMaterial", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(font, new Material(Shader.Find("Font")));
            label = new GameObject("Label").AddComponent<PixelFontMesh>();
            typeof(PixelFontMesh).GetField("fontConfig", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(label, font);
            typeof(PixelFontMesh).GetField("maxLenght", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(label, 5);
        });
        return label;
    }

    /// <summary>
    /// The cell of each glyph, from its quad's first corner in 8 by 8 cells.
    /// </summary>
    private static string Cells(PixelFontMesh label, string text)
    {
        label.Text = text;
        var vertices = label.Filter.mesh.vertices;
        // Every fourth vertex is a glyph quad's first corner; dividing by 8 gives the column and
        // row, with rows counting down.
        return string.Join(" ", Enumerable.Range(0, vertices.Length / 4).Select(i => vertices[i * 4].x / 8 + ":" + vertices[i * 4].y / 8));
    }

    [Fact]
    public void WordsWrapWhenTheyFitALineLongOnesBreakAndNewLinesStartRows()
    {
        var label = Label();
        // cdef does not fit after ab and a space, so it starts row -1; spaces get no quad.
        Assert.Equal("0:0 1:0 0:-1 1:-1 2:-1 3:-1", Cells(label, "ab cdef"));
        Assert.Equal("0:0 1:0 2:0 3:0 4:0 5:0 1:-1 2:-1", Cells(label, "abcdefgh"));
        Assert.Equal("0:0 0:-1 2:-1", Cells(label, "a\nb c"));

        var mesh = label.Filter.mesh;
        label.Text = "d";
        // New text replaces the mesh, and the old one reads as destroyed through Unity's null
        // equality.
        Assert.True(mesh == null);
    }
}

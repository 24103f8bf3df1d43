// Stand-in for the game engine (not the engine itself): nothing is drawn; what the renderer would
// draw is kept as plain data for the host to print.

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public Color[] colors { get; set; }
        public int[] triangles { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }

        public Mesh sharedMesh
        {
            // The same object as mesh; in the engine, reading mesh gives the filter its own copy,
            // so edits through it do not reach sharedMesh.
            get { return mesh; }
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Always returns a new shader named by the argument, where the engine returns null for
            // a name it cannot find.
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        public Material(Shader shader)
        {
            name = shader.name;
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        private Material sharedMaterial;
        private Material ownMaterial;

        /// <summary>
        /// Reading it gives this renderer's own copy of the material set.
        /// </summary>
        public Material material
        {
            get
            {
                if (ownMaterial == null && sharedMaterial != null)
                {
                    ownMaterial = new Material(sharedMaterial);
                }
                return ownMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = null;
            }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public sealed class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class Canvas : Behaviour
    {
    }

    public sealed class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public static class GUI
    {
        /// <summary>
        /// Kept for the host, which prints the labels of the last frame.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Host.labels.Add(text);
        }
    }
}

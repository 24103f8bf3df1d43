using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: loads a scene, reads commands a line each, runs the frames each needs
/// and prints what a player would see.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Load(args.Length > 0 ? args[0] : "map");
        Host.RunFrame();
        Console.Write(Describe());
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.Write(Describe());
        }
        return 0;
    }

    /// <summary>
    /// key K, hold K SECONDS, click X Y, drag X1 Y1 X2 Y2, touch X Y, press NAME, wait SECONDS.
    /// </summary>
    public static void Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "key":
                    Host.SetInput(Input.mousePosition, keysDown: new[] { Key(words[1]) });
                    Host.RunFrame();
                    break;
                case "hold":
                    Host.SetInput(Input.mousePosition, keysDown: new[] { Key(words[1]) });
                    Host.RunFrame();
                    for (var time = Host.FrameTime; time < Number(words[2]); time += Host.FrameTime)
                    {
                        Host.SetInput(Input.mousePosition, keysHeld: new[] { Key(words[1]) });
                        Host.RunFrame();
                    }
                    break;
                case "click":
                    Host.SetInput(Point(words, 1), mouseDown: true);
                    Host.RunFrame();
                    Host.SetInput(Point(words, 1), mouseUp: true);
                    Host.RunFrame();
                    break;
                case "drag":
                    Host.SetInput(Point(words, 1), mouseDown: true);
                    Host.RunFrame();
                    for (var step = 1; step <= 10; step++)
                    {
                        Host.SetInput(Vector3.Lerp(Point(words, 1), Point(words, 3), step / 10f));
                        Host.RunFrame();
                    }
                    Host.SetInput(Point(words, 3), mouseUp: true);
                    Host.RunFrame();
                    break;
                case "touch":
                    foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
                    {
                        Host.SetInput(Input.mousePosition, touches: new[] { new Touch { fingerId = 0, position = Point(words, 1), phase = phase } });
                        Host.RunFrame();
                    }
                    break;
                case "press":
                    var name = string.Join(" ", words.Skip(1));
                    var button = Object.FindObjectsOfType<Button>().FirstOrDefault(item => item.name == name);
                    if (button == null)
                    {
                        Console.WriteLine("No button " + name + " is shown");
                        break;
                    }
                    button.onClick.Invoke();
                    Host.RunFrame();
                    break;
                case "wait":
                    for (var time = 0f; time < Number(words[1]); time += Host.FrameTime)
                    {
                        Host.RunFrame();
                    }
                    break;
                case null:
                    break;
                default:
                    Console.WriteLine("Unknown command: " + command);
                    break;
            }
        }
        catch (Exception error) when (error is FormatException || error is IndexOutOfRangeException || error is ArgumentException)
        {
            Console.WriteLine("Can't read " + command + ": " + error.Message);
        }
    }

    /// <summary>
    /// The current state and UI layer, each shown text, sprite, model, orbit line, clickable
    /// object and button, and the GUI labels.
    /// </summary>
    public static string Describe()
    {
        var lines = new List<string>();
        var state = Object.FindObjectOfType<State>();
        var layer = Object.FindObjectOfType<UILayer>();
        lines.Add("state: " + (state == null ? "-" : state.GetType().Name) + ", layer: " + (layer == null ? "-" : layer.GetType().Name));
        foreach (var text in Object.FindObjectsOfType<PixelFontMesh>().Where(text => !string.IsNullOrEmpty(text.Text)))
        {
            lines.Add(Text(text.name, text.Text, text.Renderer.material.color));
        }
        foreach (var text in Object.FindObjectsOfType<TextMesh>())
        {
            lines.Add(Text(text.name, text.text, text.color) + " at " + Where(text.transform.position));
        }
        foreach (var text in Object.FindObjectsOfType<Text>())
        {
            lines.Add(Text(text.name, text.text, text.color));
        }
        lines.AddRange(Host.Labels.Select(label => "label \"" + label + "\""));
        foreach (var sprite in Object.FindObjectsOfType<SpriteRenderer>().Where(sprite => sprite.sprite != null))
        {
            lines.Add("sprite " + sprite.sprite.name + " at " + Where(sprite.transform.position));
        }
        foreach (var model in Object.FindObjectsOfType<MeshRenderer>().Where(model => model.GetComponent<PixelFontMesh>() == null))
        {
            lines.Add("model " + model.name + " at " + Where(model.transform.position) + " turned " + model.transform.rotation);
        }
        foreach (var line in Object.FindObjectsOfType<LineRenderer>().Where(line => line.positionCount > 0))
        {
            lines.Add("orbit line of " + line.name + ": " + line.positionCount + " points through " + line.GetPosition(0));
        }
        foreach (var clickable in Object.FindObjectsOfType<Collider>())
        {
            lines.Add("clickable " + clickable.name + " at " + Where(clickable.transform.position));
        }
        lines.AddRange(Object.FindObjectsOfType<Button>().Select(button => "button " + button.name));
        return string.Join(Environment.NewLine, lines) + Environment.NewLine + Environment.NewLine;
    }

    private static string Text(string name, string text, Color color)
    {
        var shades = new Dictionary<string, Color> { { "white", Color.white }, { "gray", Color.gray }, { "red", Color.red }, { "yellow", Color.yellow }, { "blue", Color.blue } };
        var shade = shades.FirstOrDefault(item => item.Value.r == color.r && item.Value.g == color.g && item.Value.b == color.b).Key ?? "colored";
        var alpha = color.a < 1 ? string.Format(CultureInfo.InvariantCulture, ", alpha {0:0.##}", color.a) : string.Empty;
        return "text " + name + ": \"" + (text ?? string.Empty).Replace("\n", " | ") + "\" (" + shade + alpha + ")";
    }

    private static string Where(Vector3 position)
    {
        var screen = MainCamera.mainCamera.WorldToScreenPoint(position);
        return string.Format(CultureInfo.InvariantCulture, "world {0}, screen ({1:0}, {2:0})", position, screen.x, screen.y);
    }

    private static KeyCode Key(string name)
    {
        return Enum.Parse<KeyCode>(name, true);
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static Vector3 Point(string[] words, int index)
    {
        return new Vector3(Number(words[index]), Number(words[index + 1]));
    }
}

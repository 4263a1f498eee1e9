/*
 * Stand-in for the Unity player: boots the game and plays typed commands, each followed by one
 * frame, as a player with a mouse and the editor's inspector would:
 *   show                 the active scene and every active object a player sees, after the frame
 *   press X Y, move X Y, release, click X Y
 *                        the pointer at screen point (X, Y), on the topmost object there that takes
 *                        pointer events
 *   choose X Y N         picks choice N of the dropdown at that point
 *   wait S               runs S seconds of game time
 *   level N              sets GameManager's level
 *   place NAME X Y       moves a scene object
 * Each call returns what the game printed meanwhile.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    private GameObject pressed;

    public string Boot()
    {
        return Captured(() =>
        {
            Scenes.Register();
            Runtime.Boot(Scenes.First);
            Runtime.Frame();
        });
    }

    public string Execute(string line)
    {
        return Captured(() => Runtime.Run(() => Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))));
    }

    private static string Captured(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    private void Command(string[] words)
    {
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "show":
                Runtime.Frame();
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                foreach (GameObject root in Runtime.Roots)
                    Show(root, "");
                return;
            case "press":
                Press(Number(words, 1), Number(words, 2));
                break;
            case "move":
                Runtime.mousePosition = new Vector3(Number(words, 1), Number(words, 2), 0f);
                break;
            case "release":
                Release();
                break;
            case "click":
                Press(Number(words, 1), Number(words, 2));
                Release();
                break;
            case "choose":
                GameObject over = TopmostAt(Number(words, 1), Number(words, 2));
                Dropdown dropdown = over ? over.GetComponent<Dropdown>() : null;
                if (dropdown)
                    dropdown.value = (int)Number(words, 3);
                else
                    Console.WriteLine("no dropdown there");
                break;
            case "wait":
                for (int frames = (int)Math.Round(Number(words, 1) / Runtime.FrameStep); frames > 1; frames--)
                    Runtime.Frame();
                break;
            case "level":
                GameManager.instance.level = (int)Number(words, 1);
                break;
            case "place":
                string name = string.Join(" ", words, 1, words.Length - 3);
                GameObject placed = GameObject.Find(name);
                if (placed)
                    placed.transform.position = new Vector3(Number(words, words.Length - 2), Number(words, words.Length - 1), 0f);
                else
                    Console.WriteLine("no object " + name);
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        Runtime.Frame();
    }

    private static float Number(string[] words, int index)
    {
        return float.Parse(words[index], CultureInfo.InvariantCulture);
    }

    private void Press(float x, float y)
    {
        Runtime.mousePosition = new Vector3(x, y, 0f);
        Runtime.mouseHeld = true;
        pressed = TopmostAt(x, y);
        if (pressed)
            foreach (IPointerDownHandler handler in pressed.GetComponents<IPointerDownHandler>())
                Runtime.Run(() => handler.OnPointerDown(new PointerEventData { pointerEnter = pressed }));
    }

    /// <summary>
    /// Up goes to the pressed object; a click follows when the pointer is still over it.
    /// </summary>
    private void Release()
    {
        Runtime.mouseHeld = false;
        GameObject target = pressed;
        pressed = null;
        if (!target)
            return;
        GameObject over = TopmostAt(Runtime.mousePosition.x, Runtime.mousePosition.y);
        PointerEventData data = new PointerEventData { pointerEnter = over };
        foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
            Runtime.Run(() => handler.OnPointerUp(data));
        if (over == target)
            foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
                Runtime.Run(() => handler.OnPointerClick(data));
    }

    /// <summary>
    /// The last object drawn at the point, of those that take pointer events: later siblings and
    /// children are drawn over earlier ones.
    /// </summary>
    private static GameObject TopmostAt(float x, float y)
    {
        GameObject top = null;
        foreach (GameObject root in Runtime.Roots)
            Visit(root, go =>
            {
                bool takesEvents = go.GetComponents<Component>().Any(c => c is IPointerDownHandler || c is IPointerUpHandler || c is IPointerClickHandler || c is Dropdown);
                if (takesEvents && go.transform is RectTransform rect)
                {
                    Rect r = OnScreen(rect);
                    if (x >= r.x && x <= r.x + r.width && y >= r.y && y <= r.y + r.height)
                        top = go;
                }
            });
        return top;
    }

    private static Rect OnScreen(RectTransform rect)
    {
        Vector2 min = (Vector2)rect.position + rect.rect.position;
        return new Rect(min.x, min.y, rect.rect.width, rect.rect.height);
    }

    private static void Visit(GameObject go, Action<GameObject> visit)
    {
        if (!go.activeSelf)
            return;
        visit(go);
        for (int i = 0; i < go.transform.childCount; i++)
            Visit(go.transform.GetChild(i).gameObject, visit);
    }

    private static void Show(GameObject go, string indent)
    {
        if (!go.activeSelf)
            return;
        string line = indent + go.name;
        if (go.transform is RectTransform rect)
        {
            Rect r = OnScreen(rect);
            line += string.Format(CultureInfo.InvariantCulture, " [{0:0.##},{1:0.##} to {2:0.##},{3:0.##}]", r.x, r.y, r.x + r.width, r.y + r.height);
        }
        else
            line += " at " + go.transform.position;
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Text text)
                line += " \"" + text.text.Replace("\n", "\\n") + "\"";
            else if (c is Image image)
                line += " sprite=" + (image.sprite ? image.sprite.name : "None");
            else if (c is Dropdown dropdown)
                line += " choices=[" + string.Join(", ", dropdown.options.Select((o, i) => i == dropdown.value ? "*" + o.text + "*" : o.text)) + "]";
            else if (c.GetType().Assembly == typeof(GameManager).Assembly)
                line += " " + Fields(c);
        }
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
            Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }

    /// <summary>
    /// A script's public fields as the inspector shows them.
    /// </summary>
    private static string Fields(object script)
    {
        var fields = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
            .Where(f => f.DeclaringType.Assembly != typeof(Runtime).Assembly && !f.IsDefined(typeof(HideInInspector)))
            .Select(f => f.Name + "=" + Value(f.GetValue(script)));
        return script.GetType().Name + "{" + string.Join(", ", fields) + "}";
    }

    private static string Value(object value)
    {
        if (value is ScriptableObject asset && asset)
            return Fields(asset);
        if (value == null || value is UnityEngine.Object)
            return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "None";
        if (value is IList list)
            return "[" + string.Join(", ", list.Cast<object>().Select(Value)) + "]";
        if (value is float f)
            return f.ToString("0.##", CultureInfo.InvariantCulture);
        return value is bool b ? (b ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}

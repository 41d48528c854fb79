/*
 * Turns one text command at a time into an action on the live scene, then advances the engine.
 * Start lists the scenes and loads the chosen one. Run carries out a command and then runs the
 * requested number of frames, one by default. Show prints the visible object tree and the stored
 * preferences. Objects are found by name through GameObject.Find, so a command can only reach
 * active objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine's part of a run: the commands typed on standard input, each followed by one frame.
public static class Player
{
    public static void Start(string scene)
    {
        // Scenes.Register returns at once after its first call, so Start can be called again, as
        // the tests do, without listing the scenes twice.
        Scenes.Register();
        Engine.Start(scene);
    }

    public static void Run(string line)
    {
        // An empty line gives no words, so words[0] throws; the catch below reports it, and the
        // frame still runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "click":
                    GameObject target = GameObject.Find(words[1]);
                    object value = null;
                    if (words.Length > 3)
                    {
                        // A fourth word is converted to the first parameter type of the named
                        // public method on the target's first MonoBehaviour. For example, "4"
                        // becomes an int and "true" becomes a bool.
                        Type type = target.GetComponent<MonoBehaviour>().GetType().GetMethod(words[2]).GetParameters()[0].ParameterType;
                        value = Convert.ChangeType(words[3], type, CultureInfo.InvariantCulture);
                    }
                    target.SendMessage(words[2], value);
                    break;
                case "key":
                    // The key joins the next frame's pressed set, so the frame run at the end of
                    // this call is the one that sees it.
                    Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "drag":
                    // Shifts the object's x by the amount; for example, "drag Panel -800" moves
                    // Panel 800 units left.
                    GameObject.Find(words[1]).GetComponent<RectTransform>().anchoredPosition.x += float.Parse(words[2], CultureInfo.InvariantCulture);
                    break;
                case "touch":
                    // Hands the second object's Collider to the first object's OnTriggerEnter, as
                    // if it had entered that trigger.
                    GameObject.Find(words[1]).SendMessage("OnTriggerEnter", GameObject.Find(words[2]).GetComponent<Collider>());
                    break;
                case "frames":
                    frames = int.Parse(words[1]);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    throw new ArgumentException("unknown command: " + words[0]);
            }
        }
        catch (Exception e)
        {
            // A missing word, an unknown or inactive object (Find gives null), or a bad number
            // only gets reported here, so the frames below run either way.
            Console.Error.WriteLine("'" + line + "': " + e.Message);
        }
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    static void Show()
    {
        Console.WriteLine("Scene " + Engine.scene);
        foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null).ToList())
            Show(root.transform, "  ");
        foreach (var pref in Engine.prefs)
            Console.WriteLine("  PlayerPrefs " + pref.Key + " = " + pref.Value);
    }

    static void Show(Transform node, string indent)
    {
        Text text = node.GetComponent<Text>();
        Image image = node.GetComponent<Image>();
        // An inactive object or a disabled Image hides the node and its whole subtree. activeSelf
        // is enough here, because children of a hidden node are never reached.
        if (!node.gameObject.activeSelf || image != null && !image.enabled)
            return;
        Console.WriteLine(indent + node.name + (text == null ? "" : " \"" + text.text + "\""));
        for (int i = 0; i < node.childCount; i++)
            Show(node.GetChild(i), indent + "  ");
    }
}

// The host's part of the game, which Unity's scene and player would do: builds the scene in code,
// opens the main menu, runs frames of 1/30 s and reads console commands (shared/design.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// AddComponent awakes a behaviour at once on an active object, so each Awake here sees only
    /// the objects made on earlier lines.
    /// </summary>
    public static void BuildScene()
    {
        var mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioSource>();
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<UIManager>();
        Child(canvas, "LevelText").AddComponent<Text>();
        new GameObject("Levels");
        new GameObject("Quad").AddComponent<MeshRenderer>();
        var gameManager = new GameObject("GameManager");
        gameManager.AddComponent<LanguageManager>();
        gameManager.AddComponent<AchievementManager>();
        gameManager.AddComponent<AdsManager>();
        gameManager.AddComponent<AndroidNativeUtils>();
        LevelManager levelManager = Child(gameManager, "LevelManager").AddComponent<LevelManager>();
        // Counts level assets, starting from whatever levelNum holds once the LevelManager is
        // added. For example, from 0 with LeveEnviron1 to LeveEnviron3 present, it loads 1, 2 and
        // 3, fails at 4 and leaves levelNum at 3.
        while (Resources.Load("Levels/LeveEnviron" + (levelManager.levelNum + 1)) != null)
        {
            levelManager.levelNum++;
        }
        UIManager.Instance.CreateUI(UIType.UI_MAIN);
        PlayerLoop.RunFrame(FrameTime);
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>Runs one console command, then a frame. Returns false on quit.</summary>
    public static bool Execute(string line)
    {
        // Runs of spaces act as one separator, so multi-word paths are rebuilt with single spaces.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # run no frame.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        // Only type uses this, so type's object path must be a single word.
        string rest = string.Join(" ", words.Skip(2));
        switch (words[0])
        {
            case "show":
                Show(words.Length > 1 ? string.Join(" ", words.Skip(1)) : null);
                break;
            case "click":
                int index;
                // A trailing int is a 1-based match index only when there are at least three
                // words. "click Play Button 2" clicks the second object named "Play Button", while
                // "click 2" looks for an object named 2.
                bool numbered = words.Length > 2 && int.TryParse(words[words.Length - 1], out index);
                Click(Find(string.Join(" ", words.Skip(1).Take(words.Length - (numbered ? 2 : 1))), numbered ? int.Parse(words[words.Length - 1]) : 1));
                break;
            case "type":
                Find(words[1], 1).GetComponent<InputField>().text = rest;
                break;
            case "wait":
                // "wait 1" runs 30 frames. The 1e-4 margin stops rounding in the summed t from
                // adding a 31st, and returning here skips the frame at the end.
                for (float t = 0; t < float.Parse(words[1], CultureInfo.InvariantCulture) - 1e-4f; t += FrameTime)
                {
                    PlayerLoop.RunFrame(FrameTime);
                }
                return true;
            case "send":
                // Word three is the method; everything after it forms one string argument, or
                // none.
                Send(Find(words[1], 1), words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("error: unknown command " + words[0]);
                return true;
        }
        // Each other command is followed by exactly one frame, so its effects advance before the
        // next command.
        PlayerLoop.RunFrame(FrameTime);
        return true;
    }

    /// <summary>
    /// Walks depth-first, parents before children and siblings in order, yielding each object with
    /// its slash-joined path from its root. The Stack constructor pushes in sequence order, hence
    /// the reversed roots. An inactive object is skipped together with everything under it.
    /// </summary>
    private static IEnumerable<KeyValuePair<string, GameObject>> ActiveObjects()
    {
        var stack = new Stack<KeyValuePair<string, GameObject>>(PlayerLoop.Roots.Reverse().Select(g => new KeyValuePair<string, GameObject>(g.name, g)));
        while (stack.Count > 0)
        {
            var item = stack.Pop();
            if (!item.Value.activeInHierarchy)
            {
                continue;
            }
            yield return item;
            for (int i = item.Value.transform.childCount - 1; i >= 0; i--)
            {
                GameObject child = item.Value.transform.GetChild(i).gameObject;
                stack.Push(new KeyValuePair<string, GameObject>(item.Key + "/" + child.name, child));
            }
        }
    }

    /// <summary>
    /// A match must end with the whole path segment by segment, either as named or with "(Clone)"
    /// removed: "Panel/Button" matches "Canvas/Panel(Clone)/Button", and "Button" does not match
    /// "PlayButton". index counts matches from 1 in walk order, and values below 1 give the first
    /// match.
    /// </summary>
    public static GameObject Find(string path, int index)
    {
        GameObject found = ActiveObjects().Where(o => ("/" + o.Key).EndsWith("/" + path) || ("/" + o.Key.Replace("(Clone)", "")).EndsWith("/" + path)).Select(o => o.Value).Skip(index - 1).FirstOrDefault();
        if (found == null)
        {
            throw new ArgumentException("no active object at " + path + (index > 1 ? " #" + index : ""));
        }
        return found;
    }

    private static void Show(string path)
    {
        // Lists every object whose path contains the argument as whole segments, so "show Panel"
        // also lists everything active under Panel.
        foreach (var o in ActiveObjects().Where(o => path == null || ("/" + o.Key + "/").Contains("/" + path + "/") || ("/" + o.Key.Replace("(Clone)", "") + "/").Contains("/" + path + "/")))
        {
            string line = o.Key;
            Text text = o.Value.GetComponent<Text>();
            InputField input = o.Value.GetComponent<InputField>();
            Image image = o.Value.GetComponent<Image>();
            AudioSource audio = o.Value.GetComponent<AudioSource>();
            Animation animation = o.Value.GetComponent<Animation>();
            if (text != null) line += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
            if (input != null) line += " input=\"" + input.text + "\"";
            if (image != null && image.sprite != null) line += " sprite=" + image.sprite.name;
            if (audio != null) line += (audio.mute ? " muted" : " unmuted") + (audio.isPlaying ? " playing" : "");
            if (animation != null) line += animation.isPlaying ? " animating" : " still";
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Reaches only the target's own components, EventTriggers first and then Buttons, so a click
    /// on a parent does not reach a child's button.
    /// </summary>
    public static void Click(GameObject target)
    {
        foreach (EventTrigger trigger in target.GetComponents<EventTrigger>())
        {
            trigger.OnPointerClick(new PointerEventData());
        }
        foreach (Button button in target.GetComponents<Button>())
        {
            button.onClick.Invoke();
        }
    }

    /// <summary>Calls a public method of a component, as SendMessage does.</summary>
    private static void Send(GameObject target, string method, string arg)
    {
        // The first MonoBehaviour in component order that has a public method of that name gets
        // the call. An overloaded name makes GetMethod throw AmbiguousMatchException.
        foreach (MonoBehaviour component in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = component.GetType().GetMethod(method);
            if (m == null)
            {
                continue;
            }
            // The argument goes to the first parameter. A params array gets an empty array, and
            // every other parameter gets Type.Missing, which OptionalParamBinding replaces with
            // its default: for Buy(int n, string s = "a") with "3", args are {3, Missing}.
            object[] args = m.GetParameters().Select((p, i) => i == 0 && arg != null ? Convert(arg, p.ParameterType) : p.IsDefined(typeof(ParamArrayAttribute), false) ? Array.CreateInstance(p.ParameterType.GetElementType(), 0) : Type.Missing).ToArray();
            object result = m.Invoke(component, BindingFlags.OptionalParamBinding, null, args, CultureInfo.InvariantCulture);
            if (result != null)
            {
                Console.WriteLine("= " + result);
            }
            return;
        }
        throw new ArgumentException("no method " + method + " on " + target.name);
    }

    private static object Convert(string arg, Type type)
    {
        // A GameObject parameter takes the first object matching a path. Other types parse with
        // the invariant culture, so "0.5" reads the same on every locale.
        if (type == typeof(GameObject)) return Find(arg, 1);
        if (type == typeof(string)) return arg;
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    public static void Main()
    {
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                if (!Execute(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                // Methods called through reflection wrap their exceptions in
                // TargetInvocationException, so the inner message is the useful one. The loop then
                // goes on with the next line.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }
}

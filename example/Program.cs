// The start: registers the two scenes, starts "Home" and plays it on the stand-in engine, one typed
// command a line (wait S, click NAME, call TARGET.Method args, screen) until input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Home");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Command(words); }
            catch (Exception e) { Console.WriteLine("! " + (e.InnerException ?? e).Message); }
        }
    }

    public static void Command(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(string.Join(" ", words.Skip(1)));
                break;
            case "call":
                Call(words[1], words.Skip(2).ToArray());
                break;
            case "screen":
                foreach (var line in Screen()) Console.WriteLine(line);
                break;
            default:
                Console.WriteLine("! commands: wait S | click NAME | call TARGET.Method args | screen");
                break;
        }
    }

    /// <summary>Clicks the Button on the active object of that name, if it is interactable.</summary>
    public static void Click(string name)
    {
        var button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null || !button.interactable) Console.WriteLine("! no interactable button " + name);
        else button.onClick.Invoke();
    }

    /// <summary>What a scene's button binding does: TARGET names a component type or an object.</summary>
    public static void Call(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        string targetName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        var receiver = Engine.Objects.SelectMany(o => o.GetComponents<Component>()).Where(c => c.GetType().Name == targetName)
            .Concat<object>(Engine.Objects.Where(o => o.name == targetName))
            .FirstOrDefault(r => r.GetType().GetMethods().Any(m => m.Name == methodName && m.GetParameters().Length == args.Length))
            ?? throw new ArgumentException("no " + target + " taking " + args.Length + " values");
        var method = receiver.GetType().GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
        var values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(receiver, values);
    }

    /// <summary>The active texts and the buttons that can be clicked, as the screen shows them.</summary>
    public static string[] Screen() => Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o =>
        (o.GetComponent<Text>() is Text t && t.text != "" ? new[] { o.name + ": " + t.text.Replace("\n", " ") } : new string[0])
        .Concat(o.GetComponent<Button>() is Button b && b.interactable ? new[] { "[" + o.name + "]" } : new string[0])).ToArray();
}

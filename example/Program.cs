// The start: registers the two scenes, starts "Home" and plays it on the stand-in engine, one typed
// command a line (wait S, click NAME, slide NAME VALUE, screen) until input ends or the game quits. The
// player acts only through the scene's controls: an active, interactable button or slider.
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
            case "slide":
                Slide(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "screen":
                foreach (var line in Screen()) Console.WriteLine(line);
                break;
            default:
                Console.WriteLine("! commands: wait S | click NAME | slide NAME VALUE | screen");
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

    /// <summary>Moves the Slider on the active object of that name, if it is interactable, and raises its change.</summary>
    public static void Slide(string name, float value)
    {
        var slider = GameObject.Find(name)?.GetComponent<Slider>();
        if (slider == null || !slider.interactable) Console.WriteLine("! no interactable slider " + name);
        else
        {
            slider.value = value;
            slider.onValueChanged.Invoke();
        }
    }

    /// <summary>
    /// The active texts, the buttons and sliders that can be used, and the sounds playing with their
    /// clips and volumes, as the screen and the speakers give them.
    /// </summary>
    public static string[] Screen() => Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o =>
        (o.GetComponent<Text>() is Text t && t.text != "" ? new[] { o.name + ": " + t.text.Replace("\n", " ") } : new string[0])
        .Concat(o.GetComponent<Button>() is Button b && b.interactable ? new[] { "[" + o.name + "]" } : new string[0])
        .Concat(o.GetComponent<Slider>() is Slider s && s.interactable ? new[] { "[" + o.name + " " + s.value.ToString(CultureInfo.InvariantCulture) + "]" } : new string[0])
        .Concat(o.GetComponent<AudioSource>() is AudioSource a && a.isPlaying && a.clip != null ? new[] { o.name + " ♪ " + a.clip.name + ", volume " + a.volume.ToString(CultureInfo.InvariantCulture) } : new string[0])).ToArray();
}

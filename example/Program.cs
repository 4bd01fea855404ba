// The start: does the engine's part, which the engine's player would. Loads "Menu", then reads
// commands from standard input, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Host.Start();
string line;
// The quit flag is checked before the next line is read, so a command that quits ends the loop
// without waiting for more input.
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    Host.Do(line);
}

public static class Host
{
    public static void Start()
    {
        Scenes.Register();
        Engine.Load("Menu");
    }

    public static void Do(string command)
    {
        // Runs of spaces give no empty words, and a blank line leaves no first word, so
        // FirstOrDefault gives null and the help line is printed.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "mouse":
                // Invariant culture makes "1.5" parse the same on any system locale; the values
                // are screen pixels, which the camera stub centres at 400, 300.
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "press":
                Input.Press();
                break;
            case "release":
                Input.Release();
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "click":
                Click(words[1]);
                break;
            case "run":
                // A quit during a run skips the frames that are left.
                for (int i = int.Parse(words[1]); i > 0 && !Application.quitRequested; i--)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: mouse X Y, press, release, key Escape, click METHOD, run N, show");
                break;
        }
    }

    /// <summary>
    /// Presses the on-screen button, on a panel that is up, that calls this method of a script.
    /// </summary>
    static void Click(string method)
    {
        // With no match, FirstOrDefault gives the default tuple whose script is null, which tests
        // false below. Only buttons on active panels count, so when two panels share a method
        // name, the one that is up wins.
        var button = Scenes.buttons.FirstOrDefault(b => b.method == method && b.panel.activeInHierarchy);
        if (button.script)
        {
            // GetMethod finds only a public method, which is called with no arguments.
            button.script.GetType().GetMethod(method).Invoke(button.script, null);
        }
        else
        {
            Console.WriteLine("no button: " + method);
        }
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Engine.scene);
        Console.WriteLine("panels: " + string.Join(", ", Scenes.panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        // FindObjectsOfType sees only objects active in the hierarchy, so labels on hidden panels
        // are skipped, as are empty ones.
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
        {
            Console.WriteLine(text.text);
        }
        var player = GameObject.FindGameObjectWithTag("Player");
        // Once the player is destroyed it tests false, and the zero vector is never printed.
        var at = player ? player.transform.position : default;
        Console.WriteLine(player ? FormattableString.Invariant($"player: {at.x:F2} {at.y:F2}") : "player: gone");
    }
}

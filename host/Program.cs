// Plays Unity's part for the game's scripts, as one short example: registers the three scenes that
// the scripts load (Scenes), starts the engine stand-in, steps its frames, and turns the player's
// commands, one a line from standard input, into taps, drags and key presses. The end of the input
// quits like `quit`.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Execute(line)) return;
        Execute("quit");
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.Start();
    }

    /// <summary>Runs one command; false once the app has quit.</summary>
    public static bool Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    Tap(words[1]);
                    break;
                case "drag":
                    Drag(int.Parse(words[1]), int.Parse(words[2]));
                    break;
                case "key" when words[1] == "escape":
                    Input.keyDown = KeyCode.Escape;
                    Engine.Step();
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    Engine.Quit();
                    return false;
                default:
                    Console.WriteLine("Unknown command: " + line + " (wait S, tap NAME, drag A B, key escape, show, quit)");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("Can't read: " + line);
        }
        return true;
    }

    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / Engine.deltaTime); frame++) Engine.Step();
    }

    /// <summary>Taps the active button of that name, if it can be tapped, then plays a frame.</summary>
    static void Tap(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null)
            Console.WriteLine("No button named " + name + " on the screen");
        else if (!button.interactable)
            Console.WriteLine(name + " can't be tapped now");
        else
        {
            EventSystem.current.SetSelectedGameObject(button.gameObject);
            Engine.Run(button.onClick.Invoke);
        }
        Engine.Step();
    }

    /// <summary>As the spinner's drag events do: Drag with the pointer over cell B, a physics frame, then Drop.</summary>
    static void Drag(int from, int to)
    {
        Transform grid = GameObject.Find("Grid")?.transform;
        if (grid == null || from < 0 || to < 0 || from >= grid.childCount || to >= grid.childCount || grid.GetChild(from).childCount < 2)
        {
            Console.WriteLine("No spinner to drag in cell " + from + " onto cell " + to);
            return;
        }
        SpinnerController spinner = grid.GetChild(from).GetChild(1).GetComponent<SpinnerController>();
        Input.mousePosition = grid.GetChild(to).position;
        Engine.Run(spinner.Drag);
        Engine.Step();
        Engine.Run(spinner.Drop);
        Engine.Step();
    }

    /// <summary>Prints what the player sees: the scene, each visible text and button, and the grid's spinner levels.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        GameObject grid = GameObject.Find("Grid");
        foreach (GameObject obj in Object.FindObjectsOfType<Behaviour>().Select(b => b.gameObject).Distinct())
        {
            Text text = obj.GetComponent<Text>();
            Button button = obj.GetComponent<Button>();
            if ((text == null && button == null) || (grid != null && obj.transform.parent?.parent == grid.transform)) continue;
            Console.WriteLine("  " + obj.name + (text == null ? "" : " \"" + text.text + "\"") + (button == null ? "" : button.interactable ? " [tap]" : " [locked]"));
        }
        for (int row = 0; grid != null && row < grid.transform.childCount; row += 4)
            Console.WriteLine("  grid " + string.Join(" ", Enumerable.Range(row, 4).Select(i => grid.transform.GetChild(i))
                .Select(cell => cell.childCount > 1 ? cell.GetChild(1).GetComponent<SpinnerController>().spinnerId.ToString() : ".")));
    }
}

using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The example start: registers the two scenes, loads "Menu" and runs the game by typed commands, one a line.
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene("Menu");
        Host.Frames(10);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "frames": Host.Frames(int.Parse(words[1])); break;
                case "click": Host.Click(string.Join(" ", words.Skip(1))); break;
                case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Host.Frames(1); break;
                case "joystick": Joystick(Float(words[1]), Float(words[2])); break;
                case "event": Host.SendEvent(words[1], words[2]); break;
                case "state": Host.State(words[1], words[2], words[3]); break;
                case "touch": Host.Touch(words[1], words[2]); break;
                case "leave": Host.Leave(words[1], words[2]); break;
                case "move": Host.Move(words[1], new Vector3(Float(words[2]), Float(words[3]), Float(words[4]))); break;
                case "show": Console.Write(Show()); break;
                case "look": Console.Write(Host.Look(string.Join(" ", words.Skip(1)))); break;
                default: Console.WriteLine("Unknown command " + words[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("Cannot read: " + line);
        }
    }

    static float Float(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static void Joystick(float x, float y)
    {
        EasyMobileJoystick joystick = UnityEngine.Object.FindObjectOfType<EasyMobileJoystick>();
        if (joystick == null) Console.WriteLine("No joystick in this scene");
        else joystick.position = new Vector2(x, y);
    }

    // The scene, the game's values and the sounds heard since the last show.
    public static string Show()
    {
        string sounds = string.Join(", ", Host.Sounds);
        Host.Sounds.Clear();
        return Host.Show()
            + "State: " + SingeltonBase<GameManager>.Instance.GetCurrentGameState() + "  Time scale: " + Time.timeScale + "\n"
            + "Coins: " + UserPrefs.totalCoins + "  Open levels: " + UserPrefs.unlockLevelsArrays[0]
            + "  Sound: " + UserPrefs.isSound + "  Music: " + UserPrefs.isMusic + "\n"
            + "Points: " + Variables.points + "\n"
            + "Sounds: " + sounds + "\n";
    }
}

public static partial class Scenes
{
    public static void Register()
    {
        RegisterMenu();
        RegisterGameplay();
    }
}

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The typed commands a player gives the running scene: input for some frames, a press on a
/// Button, a saved pref, waiting, and show (what the screen holds).
/// </summary>
public static class Commands
{
    const string g_sHelp = "commands: key <KeyCode> [frames] | mouse <x> <y> [frames] | touch <x0> <y0> <x1> <y1> [frames] | press <object name> | pref <key> <int> | wait <seconds> | show";

    /// <summary>
    /// Runs one command line; what it has to say goes to output. A wrong command changes nothing.
    /// </summary>
    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        float[] n;
        int frames;
        int value;
        KeyCode key;
        switch (words[0])
        {
            case "key":
                if (words.Length >= 2 && Enum.TryParse(words[1], true, out key) && Enum.IsDefined(typeof(KeyCode), key) && Count(words, 2, out frames))
                {
                    Input.SetKey(key, true);
                    Frames(frames);
                    Input.SetKey(key, false);
                    return;
                }
                break;
            case "mouse":
                if (Numbers(words, 2, out n) && Count(words, 3, out frames))
                {
                    Input.SetMouse(true, new Vector3(n[0], n[1], 0f));
                    Frames(frames);
                    Input.SetMouse(false, new Vector3(n[0], n[1], 0f));
                    return;
                }
                break;
            case "touch":
                if (Numbers(words, 4, out n) && Count(words, 5, out frames))
                {
                    Touch(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]), frames);
                    return;
                }
                break;
            case "press":
                if (words.Length >= 2)
                {
                    Press(string.Join(" ", words.Skip(1)), output);
                    return;
                }
                break;
            case "pref":
                if (words.Length == 3 && int.TryParse(words[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    PlayerPrefs.SetInt(words[1], value);
                    return;
                }
                break;
            case "wait":
                if (words.Length == 2 && Numbers(words, 1, out n) && n[0] >= 0f)
                {
                    Frames((int)Math.Round(n[0] / Engine.frameTime));
                    return;
                }
                break;
            case "show":
                if (words.Length == 1)
                {
                    Show(output);
                    return;
                }
                break;
        }
        output.WriteLine("unknown or malformed command: " + line.Trim() + " (" + g_sHelp + ")");
    }

    /// <summary>
    /// The count numbers after the command word.
    /// </summary>
    static bool Numbers(string[] words, int count, out float[] numbers)
    {
        numbers = new float[count];
        for (int i = 0; i < count; i++)
        {
            if (words.Length <= i + 1 || !float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// An optional frame count as the last word at index: 1 when it is not given.
    /// </summary>
    static bool Count(string[] words, int index, out int frames)
    {
        frames = 1;
        return words.Length == index || words.Length == index + 1 && int.TryParse(words[index], out frames) && frames >= 1;
    }

    /// <summary>
    /// Runs frames until they are done or the program is told to quit.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quitRequested; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// One finger: down at from, moved to to over the frames, then lifted in one more frame.
    /// </summary>
    static void Touch(Vector2 from, Vector2 to, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            float t = frames == 1 ? 0f : (float)i / (frames - 1);
            Input.SetTouches(new Touch { fingerId = 0, position = from + t * (to - from), phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
            Frames(1);
        }
        Input.SetTouches(new Touch { fingerId = 0, position = to, phase = TouchPhase.Ended });
        Frames(1);
        Input.SetTouches();
    }

    /// <summary>
    /// As a player's click: only a Button that is active, enabled, interactable and on a shown
    /// canvas acts.
    /// </summary>
    static void Press(string name, TextWriter output)
    {
        GameObject go = GameObject.Find(name);
        Button button = go ? go.GetComponent<Button>() : null;
        if (!button)
        {
            output.WriteLine("no button named " + name);
        }
        else if (!Pressable(button))
        {
            output.WriteLine(name + " cannot be pressed now");
        }
        else
        {
            button.onClick.Invoke();
        }
    }

    static bool Pressable(Button button)
    {
        return button.enabled && button.interactable && Shown(button);
    }

    /// <summary>
    /// Active, enabled, and under no hidden canvas.
    /// </summary>
    static bool Shown(Behaviour ui)
    {
        if (!ui.enabled || !ui.gameObject.activeInHierarchy)
        {
            return false;
        }
        for (Transform t = ui.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas && !canvas.enabled)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Every visible Text, the three bars, the Buttons that can be pressed, and the player, the
    /// zombies and the spells with their positions.
    /// </summary>
    static void Show(TextWriter output)
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (Shown(text) && text.text != "")
            {
                output.WriteLine(text.name + ": " + text.text.Replace("\n", " ") + (text.color == Color.white ? "" : " [" + ColorName(text.color) + "]"));
            }
        }
        GameObject health = GameObject.Find("Player_Health_Image_Ground");
        if (health)
        {
            output.WriteLine("bars: health " + Fill("Player_Health_Image_Ground", 1, 155f) + ", mana " + Fill("Player_Mana_Image_Ground", 1, 155f) + ", exp " + Fill("Exp_Bar", 0, 1920f));
        }
        output.WriteLine("buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>().Where(Pressable).Select(b => b.name)));
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.tag == "Player" || t.tag == "Zombie" || t.tag == "Bullet")
            {
                Vector3 p = t.position;
                string line = string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.0}, {2:0.0}, {3:0.0})", t.name, p.x, p.y, p.z);
                Player_Main player = t.GetComponent<Player_Main>();
                Zombie_Main zombie = t.GetComponent<Zombie_Main>();
                if (player)
                {
                    line += " health " + player.g_iHealth + "/" + player.G_iMaxHealth + ", mana " + player.g_iMana + "/" + player.G_iMaxMana + (player.g_bDead ? ", dead" : "");
                }
                else if (zombie)
                {
                    line += " health " + zombie.g_iHealth + "/" + zombie.m_iMaxhealth;
                }
                output.WriteLine(line);
            }
        }
    }

    /// <summary>
    /// How full a bar is: its fill's size on one axis over the full size.
    /// </summary>
    static string Fill(string bar, int axis, float full)
    {
        RectTransform rect = (RectTransform)GameObject.Find(bar).transform;
        if (axis == 1)
        {
            rect = (RectTransform)rect.GetChild(0);
        }
        return ((axis == 0 ? rect.sizeDelta.x : rect.sizeDelta.y) / full).ToString("0.00", CultureInfo.InvariantCulture);
    }

    static string ColorName(Color color)
    {
        return color == Color.red ? "red" : color == Color.green ? "green" : color == Color.gray ? "gray" : "coloured";
    }
}

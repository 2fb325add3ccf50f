/*
 * Runs the game's scripts from text: Main feeds each input line to Run, which splits it into a
 * command, an argument and an optional number, and then builds a scene, moves the player, advances
 * frames or sends a message to a named object. Each accepted command ends with Show, which reports
 * the mode panel in the menu, or the level's progress, visible objects, buttons, skin, music and
 * recording otherwise, and then the saved keys. An exception from any command comes back as one
 * "error:" line, so a bad line does not end the loop.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Console host: reads one command a line, does the engine's part and prints what a player would
/// see.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame at 60 per second. wait turns seconds into whole frames, so "wait 0.5" rounds 0.5 /
    /// (1/60) to 30 frames and "wait 0.4" to 24.
    /// </summary>
    const float frame = 1f / 60;
    /// <summary>
    /// Show prints only the keys that are set, and prints them in this order.
    /// </summary>
    static readonly string[] keys = { "level0", "level1", "level2", "level3", "level4", "level5", "level6", "level7", "level8", "level9", "Mode", "UnlockA", "UnlockB", "UnlockC", "UnlockD", "UnlockE", "BestCoin" };
    /// <summary>
    /// A name is reported as shown only while an active object with that name exists.
    /// </summary>
    static readonly string[] shown = { "gamestarthint", "taphint", "gameoverhint", "resurrectionpanel", "sharepanel", "gameover", "gamefinished", "next1", "next2", "play1", "play2" };

    static void Main()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static string Run(string line)
    {
        // Empty entries are dropped, so extra spaces between words do no harm.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        string arg = words.Length > 1 ? words[1] : null;
        float number = 0;
        // A number counts only as the second of exactly two words, so "y 1 2" has none. The
        // invariant culture makes "0.5" parse the same on every locale.
        bool hasNumber = words.Length == 2 && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        // The player is looked up before the command runs. Without an active player, y, hit and
        // touch fall through to the unknown-command reply.
        GameObject player = GameObject.Find("player");
        try
        {
            // The scene name must be "menu" or "level" plus one digit. A third word is allowed,
            // but only "ads" sets callAds: "scene level4 ads" builds with it, and "scene level4 x"
            // builds without it.
            if (command == "scene" && (arg == "menu" || arg?.Length == 6 && arg.StartsWith("level") && char.IsDigit(arg[5])) && words.Length <= 3)
            {
                SceneBuilder.Build(arg, words.Length == 3 && words[2] == "ads");
                // A zero-length frame runs Start on the new behaviours without moving the clock.
                Engine.Frame(0);
            }
            else if (command == "y" && hasNumber && player)
            {
                // Only the height changes. One frame then runs, so Update sees the new position.
                player.transform.position = new Vector3(player.transform.position.x, number);
                Engine.Frame(frame);
            }
            else if (command == "wait" && hasNumber)
            {
                // A zero or negative wait runs no frames but still prints the report.
                for (int i = (int)Math.Round(number / frame); i > 0; i--)
                {
                    Engine.Frame(frame);
                }
            }
            else if (command == "hit" && words.Length == 2 && player)
            {
                // The collision partner is a new object that carries only the given tag. No frame
                // runs, so anything that Invoke schedules waits for a later wait.
                player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject { tag = arg } });
            }
            else if (command == "touch" && words.Length == 2 && player)
            {
                player.SendMessage("OnTriggerEnter2D", new GameObject { tag = arg }.AddComponent<Collider2D>());
            }
            else if (command == "click" && (words.Length == 3 || words.Length == 4 && int.TryParse(words[3], out _)))
            {
                GameObject target = GameObject.Find(arg);
                if (!target)
                {
                    // Find sees only active objects, so a hidden panel gives this reply instead of
                    // an error.
                    return "no " + arg + " shown";
                }
                target.SendMessage(words[2], words.Length == 4 ? int.Parse(words[3]) : null);
            }
            else
            {
                return "unknown command, a missing or wrong number, or nothing here to do it on: " + line;
            }
            return Show();
        }
        catch (Exception e)
        {
            // For example, a method that no script on the target has throws
            // MissingMethodException, which comes back as "error: SendMessage X has no receiver on
            // Y".
            return "error: " + e.Message;
        }
    }

    static string Show()
    {
        string saved = "saved:" + string.Concat(keys.Where(PlayerPrefs.HasKey).Select(k => " " + k + "=" + PlayerPrefs.GetInt(k)));
        GameObject modepanel = GameObject.Find("modepanel");
        // In the menu, a skin is reported as unlocked when its mask is hidden and as chosen when
        // its choice is active.
        if (modepanel)
        {
            ModePanel panel = modepanel.GetComponent<ModePanel>();
            return "unlocked:" + Indexes(panel.masks, false) + " | chosen:" + Indexes(panel.choices, true)
                + " | ads panel " + (panel.AdsPanel.activeSelf ? "shown" : "hidden") + "\n" + saved;
        }
        GameObject gamemanager = GameObject.Find("gamemanager");
        // Neither an active modepanel nor an active gamemanager exists, as happens before the
        // first scene command.
        if (!gamemanager)
        {
            return "no scene: load one with scene NAME";
        }
        GameManager gm = gamemanager.GetComponent<GameManager>();
        Player player = gm.Player.GetComponent<Player>();
        return SceneManager.GetActiveScene().name + " " + gm.percent.text + " | shown:" + string.Concat(shown.Where(n => GameObject.Find(n)).Select(n => " " + n))
            + " | next1 " + Free(gm.next1) + ", next2 " + Free(gm.next2) + "\n"
            + "player " + (gm.Player.activeSelf ? "at " + gm.Player.transform.position : "gone") + " skin" + Indexes(player.modes, true)
            + " | music " + (GameObject.Find("BG music").GetComponent<AudioSource>().mute ? "muted" : "on")
            + " | " + (Platform.recording ? "recording" : "not recording") + "\n" + saved;
    }

    // The indexes of the objects whose active state is the one given.
    static string Indexes(GameObject[] objects, bool active)
    {
        // For example, objects whose activeSelf is true, false, true, asked for active, give " 0
        // 2".
        return string.Concat(Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf == active).Select(i => " " + i));
    }

    static string Free(GameObject next)
    {
        // A button is free only when its Button is enabled and its NONNEXT image is not drawn.
        // transform.Find reaches the overlay even when it is inactive.
        bool free = next.GetComponent<Button>().enabled && !next.transform.Find("NONNEXT").GetComponent<Image>().enabled;
        return free ? "free" : "locked";
    }
}

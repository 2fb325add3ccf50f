/*
 * Fills a freshly loaded scene with the named objects that the scripts and the host find by name,
 * and sets their fields in place of the Inspector. LoadScene first drops the old objects and
 * pending Invokes. The recordingcontroller is made first, so its Awake has set
 * RecordingController.rc before any later Awake or Start runs. The menu gets only the mode panel.
 * Levels get music, hints, a player with its scripts and a gamemanager wired to its panels and
 * buttons. AddComponent runs Awake at once, before these fields are set, while Start waits for the
 * frame that the host runs after Build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds what each scene holds, with the names and children the scripts look up, and sets the
/// fields as the Inspector would.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Also the player's starting height in level3 and the value given to GameManager.sumheight.
    /// </summary>
    public const float sumheight = 500;

    public static void Build(string scene, bool callAds)
    {
        SceneManager.LoadScene(scene);
        // Set after Awake has run, but before Start, which runs on the next frame.
        new GameObject("recordingcontroller").AddComponent<RecordingController>().callAds = callAds;
        if (scene == "menu")
        {
            ModePanel modePanel = new GameObject("modepanel").AddComponent<ModePanel>();
            // Five masks and five choices, all active when made. ModePanel decides which stay
            // active, and Show reads them by index.
            modePanel.masks = Children(modePanel.gameObject, "mask");
            modePanel.choices = Children(modePanel.gameObject, "choice");
            modePanel.AdsPanel = Child(modePanel.gameObject, "adspanel");
            // The ads panel starts hidden, and returning here leaves the menu without a player or
            // gamemanager, so Show takes its menu branch.
            modePanel.AdsPanel.SetActive(false);
            return;
        }

        // Show finds the music by this exact name, so every level needs it.
        new GameObject("BG music").AddComponent<AudioSource>();
        // Only level0 shows the tap hint, and only level2 needs the coin hint.
        if (scene == "level0")
        {
            new GameObject("taphint");
        }
        if (scene == "level2")
        {
            new GameObject("gameoverhint");
        }

        GameObject player = new GameObject("player");
        // level3 counts progress down from sumheight, the others down from 0.
        player.transform.position = new Vector3(0, scene == "level3" ? sumheight : 0);
        Player playerscript = player.AddComponent<Player>();
        playerscript.deadeffect = new GameObject("deadeffect");
        playerscript.deadSound = new AudioClip();
        // Five skins, all active when made. Show reports the active ones by index.
        playerscript.modes = Children(player, "skin");
        player.AddComponent<coinmanager>();
        SwingController swing = player.AddComponent<SwingController>();
        swing.joint = player.AddComponent<DistanceJoint2D>();
        // The rope's far end is a separate body that the joint connects to.
        swing.joint.connectedBody = new GameObject("rope").AddComponent<Rigidbody2D>();
        swing.lr = player.AddComponent<LineRenderer>();

        GameManager gm = new GameObject("gamemanager").AddComponent<GameManager>();
        gm.Player = player;
        gm.sumheight = sumheight;
        gm.percent = new GameObject("percent").AddComponent<Text>();
        gm.gameover = new GameObject("gameover");
        gm.gamefinished = new GameObject("gamefinished");
        gm.gamestarthint = new GameObject("gamestarthint");
        // Each next button starts locked and sits under its end screen, so it is visible only
        // while that screen is active.
        gm.next1 = Next(gm.gameover, "next1");
        gm.play1 = Child(gm.gameover, "play1");
        gm.next2 = Next(gm.gamefinished, "next2");
        gm.play2 = Child(gm.gamefinished, "play2");
        gm.sharePanel = new GameObject("sharepanel").AddComponent<SharePanel>();
        // Both panels start inactive, so Find and Show miss them until a script opens them.
        gm.sharePanel.gameObject.SetActive(false);
        gm.resurrectionPanel = new GameObject("resurrectionpanel").AddComponent<ResurrectionPanel>();
        gm.resurrectionPanel.gameObject.SetActive(false);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Parenting ties the child's visibility to its parent through activeInHierarchy.
        child.transform.SetParent(parent.transform);
        return child;
    }

    // Five children named prefix0 to prefix4.
    static GameObject[] Children(GameObject parent, string prefix)
    {
        GameObject[] children = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            children[i] = Child(parent, prefix + i);
        }
        return children;
    }

    // A next-level button, locked: its Button off and its NONNEXT overlay shown.
    static GameObject Next(GameObject parent, string name)
    {
        // Program.Free looks for the overlay by the exact name NONNEXT.
        GameObject next = Child(parent, name);
        next.AddComponent<Button>().enabled = false;
        Child(next, "NONNEXT").AddComponent<Image>();
        return next;
    }
}

/*
 * Runs one level's session: it tracks how far the player has descended, shows that as a
 * percentage, and handles the two ways a run ends. Start resets the UI and music and schedules
 * hidehint, and Update refreshes the progress text each frame from the player's lowest point, or
 * in level3 from its current height. GameOver and GameFinish share the isgameover and isgamefinish
 * flags, so whichever runs first blocks both. Each opens the share panel, reads saved progress
 * from PlayerPrefs to unlock the next-level buttons, and schedules its end menu half a second
 * later. Scene names such as "level0" select the per-level behaviour throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Read each frame for its position; GameOver and GameFinish also fetch its coinmanager in
    /// level2.
    /// </summary>
    public GameObject Player;             // 玩家
    private Vector3 playerinitialpos;     // 玩家初始坐标
    private Vector3 playernowpos;         // 玩家当前坐标
    private Vector3 playermaxpos;         // 玩家最大坐标（0点以上）
    /// <summary>
    /// Kept at or below 0 by Update; its y drives the progress percentage in every scene except
    /// level3.
    /// </summary>
    private Vector3 playerminpos;         // 玩家最低坐标（0点以下）
    private int maxheight;                // 最大高度（0点以上）
    /// <summary>
    /// Update divides by this every frame, so it must be non-zero for the percentage to mean
    /// anything.
    /// </summary>
    public float sumheight;               // 总高度，sumheight = maxheight + minheight
    /// <summary>
    /// Receives the percentage truncated to a whole number, so 37.9 is shown as "37%".
    /// </summary>
    public Text percent;                  // 进度表 
    public GameObject gameover;           // 游戏结束
    public GameObject gamefinished;       // 游戏通关
    public GameObject gamestarthint;      // 游戏开始提示
    public SharePanel sharePanel;
    public ResurrectionPanel resurrectionPanel;
    /// <summary>
    /// Public flag that is set false in Start and true when either end method runs; the actual mute
    /// is applied to BGmusic separately.
    /// </summary>
    public bool ifBGmusicstop;
    private GameObject maincamara;        // 主相机
    private GameObject BGmusic;           // 背景音乐
    private GameObject gameoverhint;      // 游戏结束提示
    private GameObject taphint;           // 点击提示
    /// <summary>
    /// Copy of PlayerPrefs "COINS" taken in GameOver or GameFinish; popupGameoverMenu shows
    /// gameoverhint when it equals 1.
    /// </summary>
    private int coinn;
    /// <summary>
    /// levelN holds PlayerPrefs key "levelN", which is 1 once that scene has been finished.
    /// </summary>
    private int level0;
    private int level1;
    private int level2;
    private int level3;
    private int level4;
    private int level5;
    private int level6;
    private int level7;
    private int level8;
    private int level9;
    /// <summary>
    /// Next-level buttons, each with a child named "NONNEXT" whose Image covers it until the
    /// current level's PlayerPrefs key is 1; then the overlay is hidden and the Button enabled.
    /// </summary>
    public GameObject next1;
    public GameObject next2;
    /// <summary>
    /// Hidden together with next1 and next2 in Start when RecordingController.rc.callAds is true.
    /// </summary>
    public GameObject play1;
    public GameObject play2;
    /// <summary>
    /// Set by GameOver or GameFinish; both methods check both flags, so once either has run,
    /// neither runs again.
    /// </summary>
    public bool isgameover;
    public bool isgamefinish;

    /// <summary>
    /// Sets up a fresh run: starts recording, resets the end panels, unmutes music, hides the
    /// ad-dependent buttons, and calls LoadInterAds last.
    /// </summary>
    void Start()
    {
        RecordingController.rc.StartRecording();

        // Starting at 400 lets the first position below 400 replace it in Update, where the clamp
        // then caps it at 0; for example, a spawn at y = 12 yields 0 and shows 0%.
        playerminpos.y = 400;
        playerinitialpos.y = Player.transform.position.y;
        Application.targetFrameRate = 60;
        gameover.SetActive(false);
        gamefinished.SetActive(false);
        // Looked up by name and may be absent in a scene, so every use checks it first.
        BGmusic = GameObject.Find("BG music");
        if(BGmusic)
        {
            BGmusic.GetComponent<AudioSource>().mute = false;
        }
        ifBGmusicstop = false;
        // GameObject.Find skips inactive objects, so gameoverhint is captured while still active
        // and hidden right after; this is done only in level2.
        if (SceneManager.GetActiveScene().name == "level2")         // 关卡3不需要
        {
            gameoverhint = GameObject.Find("gameoverhint");         // 获取游戏结束提示
            gameoverhint.SetActive(false);
        }
        // Called by name, so renaming hidehint breaks this without a compiler error.
        Invoke("hidehint", 4f);

        // In callAds mode the next and play buttons stay hidden for the whole run, and GameFinish
        // also skips saving level progress.
        if (RecordingController.rc.callAds)
        {
            next1.SetActive(false);
            next2.SetActive(false);
            play1.SetActive(false);
            play2.SetActive(false);
        }

        RecordingController.rc.LoadInterAds();
    }

    /// <summary>
    /// Runs 4 seconds after Start; the null check covers a tap hint already removed by GameOver.
    /// gamestarthint is a direct reference and is hidden in every scene.
    /// </summary>
    void hidehint()
    {
        if (SceneManager.GetActiveScene().name == "level0")
        {
            taphint = GameObject.Find("taphint");                   // 获取点击提示
            if (taphint)
            {
                taphint.SetActive(false);
            }
        }
        gamestarthint.SetActive(false);                             // 通用游戏开始提示（统一命名才可找到）
    }

    /// <summary>
    /// Recomputes the progress text every frame; the value is capped at 100, and the cast to int
    /// truncates toward zero.
    /// </summary>
    void Update()
    {
        // level3 measures progress from the current height instead of the lowest point: with
        // sumheight 200 and y = 150, (200 - 150) / 200 * 100 = 25%, and the value drops again if
        // the player climbs back.
        if (SceneManager.GetActiveScene().name == "level3")
        {
            // If Player is null, the last stored position is reused, so the percentage freezes
            // instead of throwing.
            if (Player != null)
            {
                playernowpos = Player.transform.position;
            }
            float percentage = (sumheight - playernowpos.y) / sumheight * 100;
            if (percentage > 100.0f)
            {
                percentage = 100.0f;
            }
            percent.text = (int)percentage + "%";
        }
        else
        {
            if (Player != null)
            {
                playernowpos = Player.transform.position;        // 要么找不到主人物坐标
            }
            // Only a new lowest point is kept and positive heights are clamped to 0, so progress
            // does not go back down during a run except through resetplayerminpos.
            if (playernowpos.y < playerminpos.y)         // 更新最低坐标
            {
                playerminpos = playernowpos;
                if (playerminpos.y > 0)
                {
                    playerminpos.y = 0;
                }
            }
            // With sumheight 150, a lowest y of -30 gives 30 / 150 * 100 = 20%; at y = -200 the
            // 133% result is capped to 100.
            float percentage = -playerminpos.y / sumheight * 100;
            if (percentage > 100.0f)
            {
                percentage = 100.0f;
            }
            percent.text = (int)percentage + "%";            // 进度表
        }
    }

    /// <summary>
    /// Moves the lowest point back to 0, so the display returns to 0% until the player descends
    /// below 0 again; the 400 starting value is not restored.
    /// </summary>
    public void resetplayerminpos()
    {
        playerminpos.y = 0;
    }

    /// <summary>
    /// Handles a lost run once; the end menu is scheduled last and reads the coinn loaded here.
    /// </summary>
    public void GameOver()                 // 游戏结束
    {
        if(isgamefinish == false && isgameover == false)
        {
            sharePanel.OpenPanel();
            isgameover = true;
            if (SceneManager.GetActiveScene().name == "level0")
            {
                // Destroying the tap hint here makes a pending hidehint find nothing.
                taphint = GameObject.Find("taphint");                   // 获取点击提示
                Destroy(taphint);                                       // 销毁
            }
            // In level2 the coin score goes through coinmanager.BestCoin before the menu opens.
            if (SceneManager.GetActiveScene().name == "level2")         // 关卡3不需要
            {
                Player.GetComponent<coinmanager>().BestCoin();          // 统计分数
            }
            // Music is muted here, while GameFinish only sets the flag.
            if(BGmusic)
            {
                BGmusic.GetComponent<AudioSource>().mute = true;
            }
            ifBGmusicstop = true;
            // The saved values are read fresh on each call, so progress written in earlier runs
            // counts; a missing key reads as 0.
            coinn = PlayerPrefs.GetInt("COINS", 0);
            level0 = PlayerPrefs.GetInt("level0", 0);
            level1 = PlayerPrefs.GetInt("level1", 0);
            level2 = PlayerPrefs.GetInt("level2", 0);
            level3 = PlayerPrefs.GetInt("level3", 0);
            level4 = PlayerPrefs.GetInt("level4", 0);
            level5 = PlayerPrefs.GetInt("level5", 0);
            level6 = PlayerPrefs.GetInt("level6", 0);
            level7 = PlayerPrefs.GetInt("level7", 0);
            level8 = PlayerPrefs.GetInt("level8", 0);
            level9 = PlayerPrefs.GetInt("level9", 0);

            // Only the block matching the active scene can apply, so this unlocks the next buttons
            // when the current level was finished before; for example, in level3 with "level3"
            // stored as 1, both NONNEXT overlays are hidden and both Buttons enabled.
            if (level0 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level0")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level1 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level1")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level2 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level2")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level3 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level3")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level4 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level4")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level5 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level5")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level6 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level6")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level7 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level7")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level8 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level8")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level9 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level9")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }

            // The menu appears half a second after the game-over state is set, by which time coinn
            // is already loaded.
            Invoke("popupGameoverMenu", 0.5f);
        }
    }

    /// <summary>
    /// Handles a won run once: unless callAds is set, it saves the level as finished, then reads
    /// the keys back so the value just written unlocks the next buttons at once.
    /// </summary>
    public void GameFinish()               // 过关
    {
        if (isgamefinish == false && isgameover == false)
        {
            sharePanel.OpenPanel();
            isgamefinish = true;
            ifBGmusicstop = true;
            // Although it is scheduled before the save below, Invoke waits 0.5 seconds, so the
            // save and the button unlock complete before the panel appears.
            Invoke("popupGameFinish", 0.5f);

            // In callAds mode nothing is written, so no level key is set and level2's BestCoin is
            // not called from here.
            if (!RecordingController.rc.callAds)
            {
                // Each scene writes only its own key; for example, finishing level4 sets "level4"
                // to 1, which the read-back below sees in the same call.
                if (SceneManager.GetActiveScene().name == "level0")
                {
                    PlayerPrefs.SetInt("level0", 1);
                }
                if (SceneManager.GetActiveScene().name == "level1")
                {
                    PlayerPrefs.SetInt("level1", 1);
                }
                if (SceneManager.GetActiveScene().name == "level2")
                {
                    PlayerPrefs.SetInt("level2", 1);
                    Player.GetComponent<coinmanager>().BestCoin();          // 统计分数
                }
                if (SceneManager.GetActiveScene().name == "level3")
                {
                    PlayerPrefs.SetInt("level3", 1);
                }
                if (SceneManager.GetActiveScene().name == "level4")
                {
                    PlayerPrefs.SetInt("level4", 1);
                }
                if (SceneManager.GetActiveScene().name == "level5")
                {
                    PlayerPrefs.SetInt("level5", 1);
                }
                if (SceneManager.GetActiveScene().name == "level6")
                {
                    PlayerPrefs.SetInt("level6", 1);
                }
                if (SceneManager.GetActiveScene().name == "level7")
                {
                    PlayerPrefs.SetInt("level7", 1);
                }
                if (SceneManager.GetActiveScene().name == "level8")
                {
                    PlayerPrefs.SetInt("level8", 1);
                }
                if (SceneManager.GetActiveScene().name == "level9")
                {
                    PlayerPrefs.SetInt("level9", 1);
                }
            }

            coinn = PlayerPrefs.GetInt("COINS", 0);
            level0 = PlayerPrefs.GetInt("level0", 0);
            level1 = PlayerPrefs.GetInt("level1", 0);
            level2 = PlayerPrefs.GetInt("level2", 0);
            level3 = PlayerPrefs.GetInt("level3", 0);
            level4 = PlayerPrefs.GetInt("level4", 0);
            level5 = PlayerPrefs.GetInt("level5", 0);
            level6 = PlayerPrefs.GetInt("level6", 0);
            level7 = PlayerPrefs.GetInt("level7", 0);
            level8 = PlayerPrefs.GetInt("level8", 0);
            level9 = PlayerPrefs.GetInt("level9", 0);

            // Uses the same per-scene unlock as GameOver; after a first-time finish of level5
            // outside callAds mode, "level5" is now 1 and the next buttons open immediately.
            if (level0 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level0")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level1 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level1")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level2 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level2")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level3 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level3")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level4 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level4")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level5 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level5")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level6 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level6")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level7 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level7")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level8 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level8")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
            if (level9 == 1)
            {
                if (SceneManager.GetActiveScene().name == "level9")
                {
                    next1.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next2.transform.Find("NONNEXT").GetComponent<Image>().enabled = false;
                    next1.GetComponent<Button>().enabled = true;
                    next2.GetComponent<Button>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Lets other code hide the start hint before hidehint does it at the 4-second mark.
    /// </summary>
    public void GameStartHint()            // 游戏开始提示
    {
        gamestarthint.SetActive(false);
    }

    public void Deadparticle()
    {

    }

    /// <summary>
    /// coinn is 1 when Player stored COINS = 1 on reaching level2's finish with fewer than 50
    /// coins, so that case also shows the gameoverhint captured in Start.
    /// </summary>
    private void popupGameoverMenu()
    {
        if (coinn == 1)
        {
            gameoverhint.SetActive(true);
        }
        gameover.SetActive(true);
    }

    /// <summary>
    /// Invoked by name from GameFinish after its 0.5-second delay.
    /// </summary>
    private void popupGameFinish()
    {
        gamefinished.SetActive(true);
    }
}

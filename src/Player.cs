/*
 * Controls the player's life cycle: Start clears COINS and shows the saved mode's model, Update
 * samples the position once per second into a five-slot ring buffer, and the collision and trigger
 * handlers end the run. Hitting a "Crash" object releases any swing joint and opens the
 * resurrection panel with two callbacks. The first moves the player back to a buffered position;
 * the second plays the death effects, calls GameManager.GameOver and deactivates the player.
 * Reaching "terminalpoint" calls GameFinish, which in level2 also depends on the coin count.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Player : MonoBehaviour
{
    private GameManager gamemanagerscript;
    public GameObject deadeffect;
    public AudioClip deadSound;

    Vector3[] vectors = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, };
    float vectorTime = 1;
    int vectorID;

    void Start()
    {
        gamemanagerscript = GameObject.Find("gamemanager").GetComponent<GameManager>();
        swingController = GetComponent<SwingController>();

        ModelDisplay(-1);

        // Clearing COINS at each start keeps a 1 left by an earlier level2 run out of GameOver's
        // coinn.
        PlayerPrefs.SetInt("COINS", 0);
    }

    public GameObject []modes;
    public void ModelDisplay(int id = -1)
    {
        foreach(var x in modes)
        {
            x.SetActive(false);
        }
        // -1 means use the saved "Mode" that ModePanel writes, and the resulting id must be a
        // valid index into modes.
        if(id == -1)
            id = PlayerPrefs.GetInt("Mode", 0);
        modes[id].SetActive(true);
    }



    void Update()
    {
        // vectorTime starts at 1, so the first frame records at once; while timeScale is not 1,
        // time keeps adding up, and a sample is taken as soon as timeScale returns to 1.
        vectorTime += Time.deltaTime;
        if(vectorTime >= 1 && Time.timeScale == 1)
        {
            vectorTime = 0;
            vectors[vectorID] = transform.position;
            vectorID++;
            if(vectorID >= 5)
            {
                vectorID = 0;
            }
        }
    }
    private SwingController swingController;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Crash")                // 碰撞到特殊障碍物，游戏结束
        {
            // The joint is released and the line hidden only when the swing is actually attached.
            if (swingController != null && swingController.joint != null && swingController.lr != null)
            {
                if (swingController.joint.connectedBody != null)
                {
                    swingController.joint.connectedBody = null;
                    swingController.lr.enabled = false;
                }
            }

            gamemanagerscript.resurrectionPanel.OpenPanel(()=>{
                transform.position = FallbackPosition();
            },()=>{
                Instantiate(deadeffect, transform.position, Quaternion.identity);
                AudioSource.PlayClipAtPoint(deadSound, transform.position);
                gamemanagerscript.GameOver();
                gameObject.SetActive(false); 
            });
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (SceneManager.GetActiveScene().name != "level2")
        {
            if (other.gameObject.tag == "terminalpoint")           // 碰到终点，游戏胜利
            {
                gamemanagerscript.GameFinish();
            }
        }
        else if (SceneManager.GetActiveScene().name == "level2")
        {
            // level2 also needs 50 coins at the finish; fewer sets COINS to 1, which GameOver reads,
            // and ends the game.
            if (other.tag == "terminalpoint" && GetComponent<coinmanager>().coincount >= 50)
            {
                gamemanagerscript.GameFinish();            // 游戏胜利
            }
            else if (other.tag == "terminalpoint" && GetComponent<coinmanager>().coincount < 50)
            {
                PlayerPrefs.SetInt("COINS", 1);
                gamemanagerscript.GameOver();              // 游戏结束
            }
        }
    }


    /// <summary>
    /// vectorID is the next slot to write, which holds the oldest sample, so vectorID + 1 is the
    /// second-oldest: after seven samples, slots 0 to 4 hold s6, s7, s3, s4, s5 with vectorID 2,
    /// and s4 is returned. Before the buffer is full that slot is still zero, so vectors[0], the
    /// first sample, is used instead, and a sample exactly at the origin counts as empty.
    /// </summary>
    Vector3 FallbackPosition()
    {
        switch (vectorID)
        {
            case 0:
                if(vectors[1] != Vector3.zero)
                {
                    return vectors[1];
                }
                break;
            case 1:
                if (vectors[2] != Vector3.zero)
                {
                    return vectors[2];
                }
                break;
            case 2:
                if (vectors[3] != Vector3.zero)
                {
                    return vectors[3];
                }
                break;
            case 3:
                if (vectors[4] != Vector3.zero)
                {
                    return vectors[4];
                }
                break;
            case 4:
                if (vectors[0] != Vector3.zero)
                {
                    return vectors[0];
                }
                break;
        }
        return vectors[0];
    }
}

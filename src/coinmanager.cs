using UnityEngine;

/// <summary>
/// Counts the coins the player picks up and keeps the best count under "BestCoin".
/// </summary>
public class coinmanager : MonoBehaviour
{
    public int coincount;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "coin")
        {
            coincount++;
            Destroy(other.gameObject);
        }
    }

    public void BestCoin()
    {
        if (coincount > PlayerPrefs.GetInt("BestCoin", 0))
        {
            PlayerPrefs.SetInt("BestCoin", coincount);
        }
    }
}

using System;
using UnityEngine;

/// <summary>
/// After a crash, pauses the game and offers a revive for a rewarded ad.
/// </summary>
public class ResurrectionPanel : MonoBehaviour
{
    private Action revive;
    private Action giveUp;

    public void OpenPanel(Action revive, Action giveUp)
    {
        this.revive = revive;
        this.giveUp = giveUp;
        gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    public void Resurrect()
    {
        RecordingController.rc.PlayerAds(() =>
        {
            ClosePanel();
            revive();
        }, GiveUp);
    }

    public void GiveUp()
    {
        ClosePanel();
        giveUp();
    }

    // Hides the panel and resumes the game.
    private void ClosePanel()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}

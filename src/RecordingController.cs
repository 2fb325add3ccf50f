using System;
using UnityEngine;

/// <summary>
/// The scene's one link to the platform's gameplay recorder and ads. callAds is set in the
/// Inspector when the level was opened through an ad.
/// </summary>
public class RecordingController : MonoBehaviour
{
    public static RecordingController rc;
    public bool callAds;

    void Awake()
    {
        rc = this;
    }

    public void StartRecording()
    {
        Platform.StartRecord();
    }

    public void StopRecording()
    {
        Platform.StopRecord();
    }

    public void ShareRecording()
    {
        Platform.ShareRecord();
    }

    public void LoadInterAds()
    {
        Platform.ShowInterstitialAd();
    }

    /// <summary>
    /// Plays a rewarded ad; rewarded runs if it was watched to the end, failed otherwise.
    /// </summary>
    public void PlayerAds(Action rewarded, Action failed)
    {
        Platform.ShowRewardedAd(watched =>
        {
            if (watched)
            {
                rewarded();
            }
            else
            {
                failed();
            }
        });
    }
}

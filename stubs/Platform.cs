// Stand-in for the platform's ads and gameplay recorder, which exist only in the platform's app.
// No ad can be watched here: a rewarded ad closes unwatched unless a test calls WatchNextAd, and
// an interstitial shows nothing.
using System;
using UnityEngine;

public static class Platform
{
    static bool watchNext;
    static float recordStart;

    public static bool recording { get; private set; }
    // Length in game time of the last clip.
    public static float clipLength { get; private set; }
    public static int clips { get; private set; }
    // The clip last handed over for sharing, 0 for none.
    public static int sharedClip { get; private set; }

    public static void StartRecord()
    {
        recording = true;
        recordStart = Time.time;
    }

    public static void StopRecord()
    {
        if (recording)
        {
            recording = false;
            clipLength = Time.time - recordStart;
            clips++;
        }
    }

    public static void ShareRecord()
    {
        sharedClip = clips;
    }

    public static void ShowInterstitialAd()
    {
    }

    public static void ShowRewardedAd(Action<bool> closed)
    {
        bool watched = watchNext;
        watchNext = false;
        closed(watched);
    }

    public static void WatchNextAd()
    {
        watchNext = true;
    }
}

// Stand-in for the video-ad network: every ad counts as watched to the end.
using System;
using UnityEngine;

public static class AdManager
{
    public static void ShowVideoAd(string placement, Action onFinished)
    {
        Debug.Log("Video ad watched: " + placement);
        onFinished();
    }
}

// Stand-in for the achievements service: prints each achievement posted.
using UnityEngine;

public class Leaderboards
{
    public static readonly Leaderboards instance = new Leaderboards();

    public void PostAchievement(Achievement achievement, int progress)
    {
        Debug.Log("Achievement posted: " + achievement + " " + progress);
    }
}

/*
 * Reports a score to a leaderboard through Unity's Social API and logs whether it was posted; Ins
 * holds the last-awoken instance.
 */
using UnityEngine;

public class GPS : MonoBehaviour
{
    public static GPS Ins;

    void Awake()
    {
        Ins = this;
    }
    public void PostToLeaderboard(long score, string leaderboardId)
    {
        Social.ReportScore(score, leaderboardId, success =>
        {
            Debug.Log("Leaderboard " + leaderboardId + ": score " + score + (success ? " posted" : " not posted"));
        });
    }
}

// Stand-in for the leaderboard service (not the real one): keeps the posted scores and logs them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LeaderBoardsManager
{
    public static readonly LeaderBoardsManager Instance = new LeaderBoardsManager();
    private readonly List<int> scores = new List<int>();

    public void PostScore(int score) => scores.Add(score);

    /// <summary>Logs the kept scores, best first.</summary>
    public void ShowScore() => Debug.Log("leaderboard: " + string.Join(", ", scores.OrderByDescending(s => s)));
}

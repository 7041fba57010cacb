using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The platform's game service (Google Play Games, Game Center) over Unity's Social API: the
/// connection, leaderboards and achievements.
/// </summary>
public class NexusGameService : NexusSingleton<NexusGameService>
{
    public class SubmitScoreResult
    {
        public bool IsFailed { get; private set; }

        public SubmitScoreResult(bool isFailed)
        {
            IsFailed = isFailed;
        }
    }

    Dictionary<string, float> achievementPercentages = new Dictionary<string, float>();

    public bool IsConnecting { get; private set; }

    public bool IsConnected { get; private set; }

    /// <summary>
    /// A connect while one is under way starts nothing more.
    /// </summary>
    public void Connect(Action<bool> callback)
    {
        if (IsConnecting) return;

        IsConnecting = true;
        Social.localUser.Authenticate(success =>
        {
            IsConnecting = false;
            IsConnected = success;
            if (callback != null) callback(success);
        });
    }

    public IEnumerator ConnectCoroutine()
    {
        Connect(null);
        while (IsConnecting)
        {
            yield return null;
        }
    }

    public void Disconnect(Action callback)
    {
        IsConnected = false;
        if (callback != null) callback();
    }

    public void ShowLeaderBoardsUI()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    public void SubmitScore(string leaderBoardId, int score, Action<SubmitScoreResult> callback)
    {
        Social.ReportScore(score, leaderBoardId, success =>
        {
            if (callback != null) callback(new SubmitScoreResult(!success));
        });
    }

    /// <summary>
    /// Adds the percentage to what the achievement has reached and reports the sum.
    /// </summary>
    public void IncrementAchievementByPercentages(string achievementId, float percentage, Action<bool> callback)
    {
        float reached;
        achievementPercentages.TryGetValue(achievementId, out reached);
        achievementPercentages[achievementId] = reached + percentage;
        Social.ReportProgress(achievementId, reached + percentage, success =>
        {
            if (callback != null) callback(success);
        });
    }
}

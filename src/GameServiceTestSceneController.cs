/*
 * Test buttons for a game service: connect, disconnect, open the leaderboard and achievement
 * screens, submit a score and raise an achievement by a percentage. The two values are typed into
 * input fields, and the leaderboard and achievement IDs are set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameServiceTestSceneController : NexusMonoBehaviour {

    [SerializeField]
    string basicLeaderBoardId;

    [SerializeField]
    string basicAchievementId;

    [SerializeField]
    InputField scoreInputField;

    [SerializeField]
    InputField percentageInputField;

	public void OnClickConnectButton()
    {
        // Connect is skipped while a connection is in progress or already made, so repeated taps
        // do not start a second attempt.
        if(NexusSingleton<NexusGameService>.Instance.IsConnecting)
        {
            return;
        }
        if(NexusSingleton<NexusGameService>.Instance.IsConnected)
        {
            return;
        }

        NexusSingleton<NexusGameService>.Instance.Connect(null);
    }

    public void OnClickDisconnectButton()
    {
        // Disconnecting is attempted only from a connected state.
        if(!NexusSingleton<NexusGameService>.Instance.IsConnected)
        {
            return;
        }

        NexusSingleton<NexusGameService>.Instance.Disconnect(null);
    }

    public void OnClickShowLeaderBoards()
    {
        NexusSingleton<NexusGameService>.Instance.ShowLeaderBoardsUI();   
    }

    public void OnClickShowAchievements()
    {
        NexusSingleton<NexusGameService>.Instance.ShowAchievementsUI();
    }

    public void OnClickSubmitScore()
    {
        int score;
        // The TryParse result is not checked, so empty or non-numeric text such as abc submits a
        // score of 0.
        int.TryParse(scoreInputField.text, out score);

        NexusSingleton<NexusGameService>.Instance.SubmitScore(basicLeaderBoardId, score, (result) =>
            {
                // A null result counts as a failure too.
                if(result == null || result.IsFailed)
                {
                    return;
                }
            });
    }
    
    public void OnClickIncrementAchievement()
    {
        float percentage;
        // Same parsing rule as the score: text that does not parse, such as abc, sends 0 percent.
        float.TryParse(percentageInputField.text, out percentage);
        
        NexusSingleton<NexusGameService>.Instance.IncrementAchievementByPercentages(basicAchievementId, percentage, (result) =>
            {
                if(result == false)
                {
                    return;
                }
            });
    }
}

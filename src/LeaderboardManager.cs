/*
 * Signs the player in to the platform's social service and reports scores to one leaderboard. An
 * inspector setting decides whether sign-in is tried at all, and the leaderboard button is hidden
 * when that setting is off or when sign-in fails.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LeaderboardManager : MonoBehaviour {

    [SerializeField]
    private bool tryToLoadLeaderboards;

    [SerializeField]
    private GameObject leaderboardButton;

	void Start ()
	{
        if (tryToLoadLeaderboards)
        {
            SignIn();
        }
	    else
	    {
	        RemoveLeaderboardButton();
	    }
	}

    private void RemoveLeaderboardButton()
    {
        leaderboardButton.SetActive(false);
    }

    private void Update()
    {
    }

    private void SignIn()
    {
        // The callback runs once authentication finishes; only a failure changes anything here.
        Social.localUser.Authenticate(success =>
        {
            if (success == true)
            {
                Debug.Log("Login Sucess");
            }
            else
            {
                Debug.Log("Login failed");
                RemoveLeaderboardButton();
            }
        });
    }

    public void AddNewScore()
    {

        // Sends the current run's score and ignores the result of the report.
        Social.ReportScore(Core.Scoring.Score, "LEADERBOARD_ID", success => { return; });
    }

    public void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }
}

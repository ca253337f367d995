/*
 * Counts points for the current run and keeps the best score, updating the in-game, score-screen
 * and best-score texts. The best score is raised only by CheckAgainstBestScore at the end of a
 * run, or set directly by SaveLoad when loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scoring : MonoBehaviour {
    [SerializeField]
    private Text ingameScore;
    [SerializeField]
    private Text scoreScreenScore;
    [SerializeField]
    private Text bestScoreDisplay;

    private int currentScore;
    public int Score { get { return currentScore; } }
    public int HighScore { get; private set; }

    public void ResetScore()
    {
        currentScore = 0;
        ingameScore.text = currentScore.ToString();
    }

    public void ChangeScore()
    {
        // One point per call; the text updates at once.
        currentScore++;
        ingameScore.text = currentScore.ToString();
    }

    public void CheckAgainstBestScore()
    {
        scoreScreenScore.text = currentScore.ToString();
        // The check is strictly greater, so tying the best score leaves it unchanged.
        if (currentScore > HighScore)
        {
            SetHighScore(currentScore);
        }
    }

    public void SetHighScore(int value)
    {
        HighScore = value;
        bestScoreDisplay.text = HighScore.ToString();
    }
}
